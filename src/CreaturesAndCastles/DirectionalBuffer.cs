/*
 * Smooths direction changes for an actor. With a positive capacity, a new direction is reported
 * only once it fills every slot of a ring buffer, so brief flickers are ignored. With zero or
 * negative capacity no array exists and each Put takes effect at once. Clear restores the initial
 * direction and rewinds the write index but leaves the stored slots as they were.
 */
namespace CreaturesAndCastles
{
    public class DirectionalBuffer
    {
        public DirectionalBuffer(ActorAction.DirectionOfTravel InitialDirection) : this(0, InitialDirection) {}
        
        public DirectionalBuffer(int Capacity, ActorAction.DirectionOfTravel InitialDirection)
        {
            _capacity = Capacity;
            if (_capacity > 0)
            {
                _tail = 0;
                _directions = new ActorAction.DirectionOfTravel[_capacity];

                for (int i = 0; i < _capacity; ++i)
                {
                    _directions[i] = InitialDirection;
                }
            }
            _currentDirection = InitialDirection;
            _initialDirection = InitialDirection;
        }
        public void Clear()
        {
            _tail = 0;
            _currentDirection = _initialDirection;
        }
        public void Put(ActorAction.DirectionOfTravel direction)
        {
            if (_directions == null)
            {
                _currentDirection = direction;
            }
            else
            {
                _directions[_tail++] = direction;

                if (_tail == _capacity)
                {
                    _tail = 0;
                }

                // With capacity 3 and all slots UP, two Puts of LEFT leave LEFT, LEFT, UP, so UP
                // is still reported; a third LEFT fills every slot and switches the direction.
                foreach (ActorAction.DirectionOfTravel dir in _directions)
                {
                    if (dir != direction) return;
                }
                _currentDirection = direction;
            }
        }

        public ActorAction.DirectionOfTravel GetDirection() {
            return _currentDirection;
        }

        int _capacity;
        int _tail;
        ActorAction.DirectionOfTravel[] _directions;
        ActorAction.DirectionOfTravel _currentDirection;
        ActorAction.DirectionOfTravel _initialDirection;
    }
}
