/*
 * Records, per actor class, which other actor classes it is interested in for each action type,
 * and builds an inverted index as registers are added. AddActionInterestRegister files a register
 * under its own class, then records the registering class in a reverse register for every listed
 * interest class and action, creating that reverse register on first use. Lookups return null for
 * unknown classes. A register's interests should be filled before it is added, because later
 * additions to it are not copied into the reverse index.
 */
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using System.Text;
using Sce.PlayStation.Core;



namespace CreaturesAndCastles
{
	public class ActorActionInterestRegisterCollection
	{
		Dictionary<string, ActorActionInterestRegister> _actorInterestDictionary = new Dictionary<string, ActorActionInterestRegister>();
		Dictionary<string, ActorActionInterestRegister> _actorInterestReverseLookup = new Dictionary<string, ActorActionInterestRegister>();

		public void AddActionInterestRegister(ActorActionInterestRegister register)
		{
			// A second register for the same class replaces the forward entry, but its reverse
			// entries are appended to the earlier ones, so reverse lists can repeat a class.
			_actorInterestDictionary[register.ActorClass] = register;

			// Example: a "Wolf" register with Attack -> ["Sheep"] yields a reverse register
			// "Sheep" with Attack -> ["Wolf"].
			foreach (ActionType action in register.ActionTypes)
			{
				// Each action comes from the register's own keys, so this finds an existing list
				// and adds nothing to the dictionary being enumerated.
				IEnumerable<string> interestActorClasses = register.GetInterestsForAction(action);

				foreach (string interestActorClass in interestActorClasses)
				{
					ActorActionInterestRegister reverseRegister = null;

					if (!_actorInterestReverseLookup.ContainsKey(interestActorClass))
					{
						_actorInterestReverseLookup[interestActorClass] = new ActorActionInterestRegister(interestActorClass);
					}

					reverseRegister = _actorInterestReverseLookup[interestActorClass];

					reverseRegister.AddActionInterest(action, register.ActorClass);
				}
			}
		}


		public override string ToString()
		{
			var sb = new StringBuilder ();

			// AppendFormat adds no newline, so the header and "FORWARD: " share one line.
			sb.AppendFormat("[ActorActionInterestRegisterCollection]");

			sb.AppendLine("FORWARD: ");

			foreach (string actorClass in _actorInterestDictionary.Keys)
			{
				sb.AppendFormat("\t\t{0}\n", _actorInterestDictionary[actorClass]);
			}

			sb.AppendLine("REVERSE: ");

			foreach (string actorClass in _actorInterestReverseLookup.Keys)
			{
				sb.AppendFormat("\t\t{0}\n", _actorInterestReverseLookup[actorClass]);
			}

			sb.AppendLine ();

			return sb.ToString ();
		}

		public IEnumerable<string> ActorClasses
		{
			get { return _actorInterestDictionary.Keys; }
		}

		public IEnumerable<string> ReverseLookupActorClasses
		{
			get { return _actorInterestReverseLookup.Keys; }
		}

		/// <summary>
		/// Returns null when no added register lists actorClass as an interest.
		/// </summary>
		public ActorActionInterestRegister GetReverseLookupActionInterestRegisterForClass(string actorClass)
		{
			ActorActionInterestRegister interestRegister = null;

			_actorInterestReverseLookup.TryGetValue(actorClass, out interestRegister);

			return interestRegister;
		}

		public ActorActionInterestRegister GetActionInterestRegisterForClass(string actorClass)
		{
			ActorActionInterestRegister interestRegister = null;

			_actorInterestDictionary.TryGetValue(actorClass, out interestRegister);

			return interestRegister;
		}
	}

	public class ActorActionInterestRegister
	{
		private string _actorClass;
		/// <summary>
		/// Lists keep insertion order and keep duplicates.
		/// </summary>
		private Dictionary<ActionType, List<string>> _eventInterestList = new Dictionary<ActionType, List<string>> ();

		public ActorActionInterestRegister (string actorClass)
		{
			_actorClass = actorClass;
		}

		public string ActorClass { get { return _actorClass; } }
		public IEnumerable<ActionType> ActionTypes { get { return _eventInterestList.Keys; } }

		/// <summary>
		/// An empty list is created and stored on first request, so even a read through
		/// GetInterestsForAction adds that action type to ActionTypes.
		/// </summary>
		private List<string> GetEventInterestList(ActionType actionType)
		{
			if (!_eventInterestList.ContainsKey (actionType)) 
			{
				_eventInterestList [actionType] = new List<string> ();
			}

			return _eventInterestList [actionType];
		}

		public void AddActionInterest(ActionType actionType, string interestClass)
		{
			List<string> interestList = GetEventInterestList (actionType);

			interestList.Add (interestClass);
		}

		public IEnumerable<string> GetInterestsForAction(ActionType actionType)
		{
			List<string> interestList = GetEventInterestList (actionType);

			// Callers get a read-only view of the live list, so they see later additions but
			// cannot change it.
			return interestList.AsReadOnly ();
		}

		public override string ToString ()
		{
			var sb = new StringBuilder ();

			sb.AppendFormat ("[ActorActionInterestRegister: ActorClass={0}]\n", ActorClass);

			foreach (ActionType actionType in _eventInterestList.Keys)
			{
				sb.AppendFormat ("\tInterestEvent: {0}: \n", actionType);
				foreach (string actorInterestClass in _eventInterestList[actionType])
				{
					sb.AppendFormat ("\t\tActorClassOfInterest:{0}\n", actorInterestClass);
				}
			}

			sb.AppendLine ();

			return sb.ToString ();
		}
	}
}
