using System;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace CreaturesAndCastles 
{
	/// <summary>
	/// This class is to be used when there is some item that the hero can collect.
	/// It adds the collected and points member variables. Note that different levels 
    /// and have same item IDs, but the have different points. Points are read from XML 
    /// for the level, but the ItemID is read from the constructor. This class is also used 
    /// for Keys since they also will be stored in the Hero.
	/// </summary>
	public class CollectableObject : Actor 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CollectableObject"/> class.
        /// </summary>
        /// <param name="Level">Level information</param>
        /// <param name="ActorInfo">Path and actor definition information.</param>		
        public CollectableObject(LevelInfo Level, 
		               ActorPathInfo ActorInfo) : base(Level, ActorInfo) 
        {
            // Set the action to default to display the displayed object
            LastAction = DefaultAction;

            // Read the drop value
            string DropValue = ActorInfo.ActorDefinition.GetTagValue("droppoints", "0");
            // Convert.ToInt32 throws FormatException if the tag value is not an integer.
            DropPointsValue = Convert.ToInt32(DropValue);

            // Read the collect value
            string CollectValue = ActorInfo.ActorDefinition.GetTagValue("collectpoints", "0");
            CollectPointsValue = Convert.ToInt32(CollectValue);

            HasBeenCollected = false;
		}

        public override void ResetActor()
        {
            HasBeenCollected = false;
            base.ResetActor();
        }

        /// <summary>
        /// The shown action is only what was set last; the base action choice is skipped.
        /// </summary>
        protected override ActorAction GetCurrentAction()
        {
            return LastAction;
        }

        public void NotifyDropped() {
            LastAction.Animation = ActorAction.AnimationType.Active;
        }

		/// <summary>
		/// Gets and sets the score awarded when dropped.
		/// </summary>
		/// <value>The value of the collected object.</value>
        public int DropPointsValue { get; protected set; }
        
		/// <summary>
		/// Gets and sets the score awarded after being collected, but not yet moved.
		/// </summary>
		/// <value>The value of the collected object.</value>
        public int CollectPointsValue { get; protected set; }        

        /// <summary>
        /// This is a Item has been collected by the hero across a waypoint and that hit wasn't processed at the
        /// time the fail was received because it was it the hero's wait cycle. This wait cycle has ended and this 
        /// object has been collected by the Hereo.
        /// </summary>
        public bool HasBeenCollected { get; set; }
    }
}
