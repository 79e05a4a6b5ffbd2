/*
 * Keeps a map from each actor whose class has a collision interest register to the actors of the
 * classes it watches, and tests those pairs for intersection. RegisterActor or
 * RegisterNonTransientActors fills the map, and UnregisterActor takes an actor out of both the
 * keys and every list. CheckForCollisions advances a shared sequence number, notifies both sides
 * of each intersecting pair and stops at the first pair that yields a result. Reset clears only
 * the map, not the colliding pair or the sequence number.
 */
using System.Collections.Generic;
using System.Linq;

namespace CreaturesAndCastles
{
	public class ActorCollisionManager 
	{
		ActorActionInterestRegisterCollection _interestRegister;
		
		class ActorToActors : Dictionary<Actor, List<Actor>>
		{}

		/// <summary>
		/// Maps each watching actor to the actors whose collisions it is checked against.
		/// </summary>
		ActorToActors _collisionMap = new ActorToActors();

		/// <summary>
		/// Holds the last pair that produced a result; a check that finds nothing leaves it
		/// unchanged.
		/// </summary>
		List<Actor> _collidingActors = new List<Actor> ();
		
		int _collisionSequenceNumber = 0;

		public ActorCollisionManager (ActorActionInterestRegisterCollection interestRegisterCollection)
		{
			_interestRegister = interestRegisterCollection;
		}

		public void Reset ()
		{
			_collisionMap.Clear ();
		}
		
		public IEnumerable<Actor> CollidingActors
		{
			get { return _collidingActors; }
		}

		void BuildActorToActorsList (Actor interestedActor, IEnumerable<Actor> actors)
		{
			ActorActionInterestRegister actionInterestRegister = _interestRegister.GetActionInterestRegisterForClass(interestedActor.ActorPathInfo.ActorClass);
			// An actor whose class has no interest register gets no map entry and is never checked
			// as a watcher, though it can still appear in other actors' lists.
			if (actionInterestRegister == null)
				return;
			List<Actor> actorOfInterests = new List<Actor> ();
			// Registering the same actor again replaces its list with a freshly built one.
			_collisionMap[interestedActor] = actorOfInterests;
			foreach (string actorClass in actionInterestRegister.GetInterestsForAction(ActionType.Collision))
			{
				var actorsOfInterest = from x in actors
					                   where x.ActorPathInfo.ActorClass==actorClass
				                       select x;
				actorOfInterests.AddRange(actorsOfInterest);
			}
		}
		
		public void RegisterActor (Actor interestedActor, IEnumerable<Actor> actors)
		{
			BuildActorToActorsList (interestedActor, actors);
			// The reverse lookup gives the classes that care about this actor's class. The new
			// actor is appended once to the lists of the other already-registered actors of those
			// classes, so existing watchers see it without being rebuilt.
			ActorActionInterestRegister actionInterestRegister = _interestRegister.GetReverseLookupActionInterestRegisterForClass(interestedActor.ActorPathInfo.ActorClass);
			if (actionInterestRegister == null)
				return;
			foreach (string actorClass in actionInterestRegister.GetInterestsForAction(ActionType.Collision))
			{
				var actorsOfInterest = from x in _collisionMap
									   where x.Key.ActorPathInfo.ActorClass==actorClass && x.Key!=interestedActor
									   select x.Value;
				foreach(List<Actor> actorList in actorsOfInterest)
				{
					// Guards against adding the actor twice when it is registered more than once.
					if (!actorList.Contains(interestedActor))
						actorList.Add(interestedActor);
				}
			}
		}
		
		public void UnregisterActor (Actor ActorToRemove)
		{
			if (ActorToRemove == null)
				return;
			// Only the list values change here, so enumerating the keys stays valid; the key
			// itself is removed after the loop.
			foreach(Actor actor in _collisionMap.Keys)
			{
				var actorOfInterests = _collisionMap[actor];
				if (actorOfInterests.Contains(ActorToRemove))
				{
					actorOfInterests.Remove(ActorToRemove);
				}
			}
		    if (_collisionMap.ContainsKey(ActorToRemove))
			{
				_collisionMap.Remove(ActorToRemove);
			}
		}
		
		
		public void RegisterNonTransientActors (IEnumerable<Actor> Actors)
		{
			// Only actors of classes known to the interest register become watchers; every other
			// actor in the collection can still be watched.
			var nonTransientActors = from x in Actors
									 where _interestRegister.ActorClasses.Contains(x.ActorPathInfo.ActorClass)
								     select x;
			foreach (Actor actor in nonTransientActors)
			{
				var otherActors = from x in Actors
								  where x!=actor
							      select x;
				RegisterActor(actor, otherActors);
			}
		}

		public Actor.CollisionResult CheckForCollisions ()
		{
			_collisionSequenceNumber++;
			foreach (Actor interestedActor in _collisionMap.Keys)
			{
				foreach (Actor actorOfInterest in _collisionMap[interestedActor])
				{
					bool intersect = CollisionMapHelper.CheckActorsForCollision(interestedActor, actorOfInterest);
					if (intersect)
					{
						// Both notifications receive the same sequence number for this pass.
						Actor.CollisionResult result = interestedActor.NotifyCollisionWith (actorOfInterest, _collisionSequenceNumber);
						// The watched actor is notified only if the watcher returned None, so at
						// most one side decides the result.
						if (result == Actor.CollisionResult.None)
							result = actorOfInterest.NotifyCollisionWith (interestedActor, _collisionSequenceNumber);
						if (result != Actor.CollisionResult.None)
						{
							// Returning here skips all remaining pairs for this pass.
							_collidingActors.Clear ();
							_collidingActors.Add (interestedActor);
							_collidingActors.Add (actorOfInterest);
							return result;
						}
					}
				}
			}
			return Actor.CollisionResult.None;
		}

		public int CollisionSequenceNumber
		{
			get { return _collisionSequenceNumber; }
		}
		
		public override string ToString ()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
			foreach (Actor interestedActor in _collisionMap.Keys)
			{
				stringBuilder.AppendFormat ("\tActor : {0}\n", interestedActor);
				foreach (Actor actorOfInterest in _collisionMap[interestedActor])
				{
					stringBuilder.AppendFormat ("\t\tActor of Interest : {0}\n", actorOfInterest);
				}
			}
			return stringBuilder.ToString ();
		}
	}
}
