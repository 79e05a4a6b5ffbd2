using System;
using System.Linq;
using Sce.PlayStation.Core;

namespace CreaturesAndCastles
{
	/// <summary>
	/// As a struct it is copied on assignment; a default instance has null Name and LoadingInfo and
	/// zero numbers.
	/// </summary>
	public struct MinimalLevelInfo
	{
		/// <summary>
		/// The name of the level.
		/// </summary>
		public string Name { get; set; }
		
		/// <summary>
		/// The index of the level in the JSON file.
		/// </summary>
		public int Index { get; set; }
		
		/// <summary>
		/// If this is 0, then the user has a bulls-eye for completing the level without dying.  If this
		/// is higher than zero, the user will have to get revived this many times, since spawn, to earn
		/// the bulls-eye.
		/// </summary>
		public int OptimalFootprintCount { get; set; }
		
		/// <summary>
		/// For now, I'm using a rough estimate of this.  If the user finishes the level in this amount of
		/// time, or less, he earns the bulls-eye.
		/// </summary>
		public Single OptimalTime { get; set; }
		
		/// <summary>
		/// The data used to load the level.
		/// </summary>
		public string LoadingInfo { get; set; }
		
		/// <summary>
		/// A string representation of this instance.
		/// </summary>
		public override string ToString ()
		{
			// Null strings print as empty; OptimalTime uses the current culture, so 12.5 may print
			// as 12,5.
			return string.Format ("[MinimalLevelInfo: Name={0}, Index={1}, OptimalFootprintCount={2}, OptimalTime={3}, LoadingInfo={4}]", this.Name, this.Index, this.OptimalFootprintCount, this.OptimalTime, this.LoadingInfo);
		}
	}
}
