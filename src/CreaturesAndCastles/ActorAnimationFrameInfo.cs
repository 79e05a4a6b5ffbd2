using System;

using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace CreaturesAndCastles
{
	/// <summary>
	/// An information class that contains Texture data and frame data for an Animation.
	/// Frame tick counting come from the XML, and are inflexible--the animations will always
	/// not be client side choosable. However, the Texture i.e. U1, U2, V1, V2, JSON Texture file
	/// can be used from the client side, which will enable us to perform runtime patching on our buffer
	/// as if we were swapping any old sprite object.
	/// </summary>
	public class ActorAnimationFrameInfo
	{
		string _source;
		/// <summary>
		/// Ticks defaults to 1, but the constructor always replaces it with FrameTicks.
		/// </summary>
		int _ticks = 1;
		/// <summary>
		/// The handle is never set in this class, so HandleGL stays 0.
		/// </summary>
		uint _handle = 0;
		float _u1 = 0.0f;
		float _v1 = 0.0f;
		/// <summary>
		/// The default UVs span the whole texture, from (0,0) to (1,1); the constructor overwrites
		/// all four.
		/// </summary>
		float _u2 = 1.0f;
		float _v2 = 1.0f;
		Vector4 _tint;
		string _sound;
		ActorAnimationInfo _owner;
		
		internal ActorAnimationFrameInfo(
			ActorAnimationInfo Owner,
			string FrameSource, 
			int FrameTicks,
			float U1,
			float V1,
			float U2, 
			float V2,
			Vector4 Tint,
			string sound
		)
		{
			_owner = Owner;
			_source = FrameSource;
			_ticks = FrameTicks; 
			_u1 = U1;
			// The UV arguments are grouped differently from the fields, so U1, V1, U2, V2 must be
			// passed in that order.
			_u2 = U2;
			_v1 = V1;
			_v2 = V2;
			_tint = Tint;
			_sound = sound;
		}
		
		/// <summary>
		/// Gets the U1 vertex location of this frame
		/// </summary>
		/// <value>
		/// The U1.
		/// </value>
		public float U1
		{
			get { return _u1; }
		}
		
		/// <summary>
		/// Gets the V1 vertex location of this frame
		/// </summary>
		/// <value>
		/// The V.
		/// </value>
		public float V1
		{
			get { return _v1; }
		}
		
		/// <summary>
		/// Gets the U2 vertex location of this frame
		/// </summary>
		/// <value>
		/// The U.
		/// </value>
		public float U2
		{
			get { return _u2; }
		}
		
		/// <summary>
		/// Gets the V2 vertex location of this frame
		/// </summary>
		/// <value>
		/// The V.
		/// </value>
		public float V2
		{
			get { return _v2; }
		}
		
		/// <summary>
		/// Gets the tint of this frame.
		/// </summary>
		/// <value>
		/// The tint.
		/// </value>
		public Vector4 Tint
		{
			get { return _tint; }
		}
		
		/// <summary>
		/// Gets the sound event name to play for this frame.
		/// </summary>
		/// <value>
		/// The sound event name to play.
		/// </value>
		public string Sound
		{
			get { return _sound; }
		}

		/// <summary>
		/// Gets information about the owner of this frame information.
		/// </summary>
		/// <value>
		/// The owner.
		/// </value>
		public ActorAnimationInfo Owner
		{
			get { return _owner; }
		}
		
		/// <summary>
		/// Gets the handle to the GL Texture Resource
		/// </summary>
		/// <value>
		/// The handle GL.
		/// </value>
		public uint HandleGL
		{
			get { return _handle; }
		}
		
		/// <summary>
		/// Gets the source (i.e. the texture filename).
		/// </summary>
		/// <value>
		/// The source.
		/// </value>
		public string Source
		{
			get { return _source; }
		}
		
		/// <summary>
		/// Gets the ticks.
		/// </summary>
		/// <value>
		/// The ticks.
		/// </value>
		public int Ticks
		{
			get { return _ticks; }
		}
		
		/// <summary>
		/// Return a <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorAnimationFrameInfo"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents the current <see cref="CreaturesAndCastles.ActorAnimationFrameInfo"/>.
		/// </returns>
		public override string ToString ()
		{
			// The format indices are out of order so that Source and Ticks print first; keep the
			// arguments matched to their numbers when editing.
			return string.Format ("[FrameInfo: Source={2}, Ticks={3}, U1={0}, V1={1}, U2={4}, V2={5}]", 
				U1, V1, Source, Ticks, U2, V2);
		}
    }
}
