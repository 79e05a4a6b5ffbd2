using System.Collections.Generic;

namespace CreaturesAndCastles
{
	// Represents a single tile from a "tile sheet" image
	public class TileInfo
	{
		private float		_u1 = 0, _v1 = 0, _u2 = 0, _v2 = 0;
		private float?		_probability = null;
		private string		_type = "";
		private string		_source = "";
		
		// Tags are generic key/value pairs that can be stored with a tile
		private Dictionary<string, string>	_tags = null;
		public IEnumerable<string> TagNames
		{
			// Returns null rather than an empty sequence when no tags were given, so callers must
			// check before enumerating.
			get { return _tags != null ? _tags.Keys : null; }
		}
		
		// Gets a string tag, or returns an empty string as the default value
		public string GetTag(string TagKey)
		{
			return GetTag(TagKey, "");
		}
		// Gets a string tag and returns the given Default value when not found
		public string GetTag (string TagKey, string DefaultValue)
		{
			if (_tags != null && _tags.ContainsKey (TagKey))
				return _tags [TagKey];
			return DefaultValue;
		}
		// Gets a generic tag, with a default value of the specified type
		public T GetTagAsType<T> (string TagKey)
		{
			return GetTagAsType<T> (TagKey, default(T));
		}
		// Gets a generic tag with the given default value
		public T GetTagAsType<T> (string TagKey, T DefaultValue)
		{
			// Attempt to get the base string tag
			string v = GetTag(TagKey);
			// A tag stored as an empty string is treated the same as a missing tag and yields
			// DefaultValue.
			if (v == string.Empty)
				return DefaultValue;

			// Return the result of a conversion, or the default value
			try
			{
				// ChangeType uses the current culture, so "1.5" may fail to parse where the
				// decimal separator differs; any conversion failure returns DefaultValue.
				return (T)System.Convert.ChangeType(v, typeof(T));
			} 
			catch
			{
				return DefaultValue;
			}
		}
		
		// Optional probability value for this tile
		public float? Probability
		{
			get { return _probability; }
			set { _probability = value; }
		}
		
		// What Tile Sheet does this tile come from?
		public string Source
		{
			get { return _source; }
		}
		
		// Does this tile have a special type?
		public string TileType
		{
			get { return _type; }
		}
		
		public float U1
		{
			get { return _u1; }
		}
		
		public float V1
		{
			get { return _v1; }
		}
		
		public float U2
		{
			get { return _u2; }
		}
		
		public float V2
		{
			get { return _v2; }
		}
		
		public TileInfo (string Source, string TileType, float U1, float V1, float U2, float V2, float? Probability, Dictionary<string, string> Tags)
		{
			_source = Source;
			_type = TileType;
			_u1 = U1;
			_v1 = V1;
			_u2 = U2;
			_v2 = V2;
			_probability = Probability;
			// The dictionary is kept by reference, so later changes by the caller are visible
			// through this tile.
			_tags = Tags;
		}
		
		public override string ToString ()
		{
			// Format indices are reordered so Probability still prints after TileType; a null
			// probability prints as empty.
			return string.Format ("[TileInfo: Source={1}, TileType={2}, Probability={0}, U1={3}, V1={4}, U2={5}, V2={6}]", this.Probability, this.Source, this.TileType, this.U1, this.V1, this.U2, this.V2);
		}

	}
}
