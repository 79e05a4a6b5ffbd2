// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. 2D engine: the director, scene tree, scheduling and sprites (nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	/// <summary>A function run every frame with the frame's time step in seconds.</summary>
	public delegate void DSchedulerFunc(float dt);

	/// <summary>An easing curve over 0..1.</summary>
	public delegate float DTween(float x);

	/// <summary>
	/// A node of the scene tree. Update (after ScheduleUpdate) and the functions given to Schedule
	/// run once a frame while the node is in the running scene.
	/// </summary>
	public class Node
	{
		internal List<Node> Children = new List<Node>();
		private Node _parent;
		private Vector2 _position;
		private bool _updateScheduled;
		private List<DSchedulerFunc> _scheduled = new List<DSchedulerFunc>();
		private bool _disposeOnExit;

		public Node Parent
		{
			get { return _parent; }
		}

		public Vector2 Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/// <summary>True while the node is in the running scene.</summary>
		public bool IsRunning
		{
			get
			{
				Director director = Director.Instance;
				if (director == null || director.CurrentScene == null) return false;
				Node root = this;
				while (root._parent != null)
				{
					root = root._parent;
				}
				return root == director.CurrentScene;
			}
		}

		/// <summary>Adds a child last (drawn on top); a node in another parent leaves it first.</summary>
		public void AddChild(Node child)
		{
			if (child._parent != null)
			{
				child._parent.RemoveChild(child, false);
			}
			Children.Add(child);
			child._parent = this;
			if (IsRunning)
			{
				Director.EnterTree(child);
			}
		}

		/// <summary>Removes a child (nothing happens if it is not one); cleanup also stops its schedules and clears its children.</summary>
		public void RemoveChild(Node child, bool cleanup)
		{
			if (child == null || child._parent != this) return;
			Detach(child);
			if (cleanup)
			{
				child.Cleanup();
			}
		}

		public void Schedule(DSchedulerFunc func)
		{
			_scheduled.Add(func);
		}

		public void ScheduleUpdate(int priority)
		{
			_updateScheduled = true;
		}

		/// <summary>When the scene this node is in exits, the node and everything under it are cleaned up.</summary>
		public void RegisterDisposeOnExitRecursive()
		{
			_disposeOnExit = true;
		}

		/// <summary>Stops the node's Update and scheduled functions and removes (and cleans up) all its children.</summary>
		public void Cleanup()
		{
			_updateScheduled = false;
			_scheduled.Clear();
			foreach (Node child in Children.ToArray())
			{
				Detach(child);
				child.Cleanup();
			}
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		public virtual void Update(float dt)
		{
		}

		private void Detach(Node child)
		{
			if (IsRunning)
			{
				Director.ExitTree(child);
			}
			Children.Remove(child);
			child._parent = null;
		}

		/// <summary>One frame of this node: Update if scheduled, then each scheduled function, while it stays in the running scene.</summary>
		internal void RunFrame(float dt)
		{
			if (_updateScheduled && IsRunning)
			{
				Update(dt);
			}
			if (_scheduled.Count == 0) return;
			foreach (DSchedulerFunc func in _scheduled.ToArray())
			{
				if (!IsRunning || !_scheduled.Contains(func)) continue;
				func(dt);
			}
		}

		/// <summary>The scene exits: registered nodes (with all under them) are cleaned up.</summary>
		internal void DisposeOnExit()
		{
			if (_disposeOnExit)
			{
				Cleanup();
				return;
			}
			foreach (Node child in Children.ToArray())
			{
				child.DisposeOnExit();
			}
		}
	}

	public interface ICamera
	{
		void SetViewFromViewport();
	}

	public class Camera2D : ICamera
	{
		internal Camera2D()
		{
		}

		public void SetViewFromViewport()
		{
		}
	}

	public class Scene : Node
	{
		private ICamera _camera = new Camera2D();

		public ICamera Camera
		{
			get { return _camera; }
		}
	}

	/// <summary>A cross-fade to the next scene; here the switch happens at once.</summary>
	public class TransitionCrossFade : Scene
	{
		internal Scene Next;

		public TransitionCrossFade(Scene next)
		{
			Next = next;
			Duration = 1.0f;
		}

		public float Duration { get; set; }

		public DTween Tween { get; set; }
	}

	/// <summary>A texture as sprites use it.</summary>
	public class TextureInfo : IDisposable
	{
		internal Texture2D Texture;

		public TextureInfo(Texture2D texture)
		{
			Texture = texture;
		}

		/// <summary>The texture's size in pixels.</summary>
		public Vector2 TextureSizef
		{
			get { return Texture == null ? Vector2.Zero : new Vector2(Texture.Width, Texture.Height); }
		}

		public void Dispose()
		{
		}
	}

	public class SpriteBase : Node
	{
		/// <summary>The sprite's quad: S is its size in pixels.</summary>
		public TRS Quad;
		public Vector4 Color = Colors.White;
		internal TextureInfo TextureInfo;
		internal float Angle;

		internal SpriteBase(TextureInfo info)
		{
			TextureInfo = info;
			Quad.S = new Vector2(1.0f, 1.0f);
		}

		/// <summary>Places the quad so the sprite's Position is its centre.</summary>
		public void CenterSprite()
		{
			Quad.T = Quad.S * -0.5f;
		}

		/// <summary>Turns the sprite by an angle in radians.</summary>
		public void Rotate(float angle)
		{
			Angle += angle;
		}
	}

	/// <summary>A sprite showing the UV part of its texture.</summary>
	public class SpriteUV : SpriteBase
	{
		public TRS UV;

		public SpriteUV() : base(null)
		{
			UV.S = new Vector2(1.0f, 1.0f);
		}

		public SpriteUV(TextureInfo info) : base(info)
		{
			UV.S = new Vector2(1.0f, 1.0f);
		}
	}

	public class SpriteTile : SpriteBase
	{
		public SpriteTile(TextureInfo info) : base(info)
		{
		}
	}

	/// <summary>Sprites sharing one texture, drawn together.</summary>
	public class SpriteList : Node
	{
		public Vector4 Color = Colors.White;
		internal TextureInfo TextureInfo;

		public SpriteList(TextureInfo info)
		{
			TextureInfo = info;
		}
	}

	/// <summary>
	/// Runs the 2D scene: one frame per Update with a fixed step of 1/60 s; draws nothing. The
	/// screen is 960 x 544.
	/// </summary>
	public class Director
	{
		internal const float FrameTime = 1.0f / 60.0f;

		private static Director _instance;
		private GraphicsContextAlpha _gl = new GraphicsContextAlpha(new GraphicsContext());
		private Scene _current;

		private Director()
		{
		}

		public static Director Instance
		{
			get { return _instance; }
		}

		public static void Initialize(uint spritesCapacity, uint drawHelpersCapacity)
		{
			if (_instance == null)
			{
				_instance = new Director();
			}
		}

		public GraphicsContextAlpha GL
		{
			get { return _gl; }
		}

		public Scene CurrentScene
		{
			get { return _current; }
		}

		public void RunWithScene(Scene scene, bool manualLoop)
		{
			SwitchTo(scene);
		}

		/// <summary>Switches at once; a transition switches straight to its next scene.</summary>
		public void ReplaceScene(Scene scene)
		{
			SwitchTo(scene);
		}

		/// <summary>One frame: every node of the running scene runs its Update and scheduled functions (tree order).</summary>
		public void Update()
		{
			if (_current == null) return;
			List<Node> nodes = new List<Node>();
			Collect(_current, nodes);
			foreach (Node node in nodes)
			{
				node.RunFrame(FrameTime);
			}
		}

		public void Render()
		{
		}

		public void PostSwap()
		{
		}

		private void SwitchTo(Scene scene)
		{
			TransitionCrossFade transition = scene as TransitionCrossFade;
			while (transition != null)
			{
				scene = transition.Next;
				transition = scene as TransitionCrossFade;
			}
			if (scene == _current) return;
			Scene old = _current;
			if (old != null)
			{
				ExitTree(old);
				_current = null;
				old.DisposeOnExit();
			}
			_current = scene;
			if (scene != null)
			{
				EnterTree(scene);
			}
		}

		private static void Collect(Node node, List<Node> nodes)
		{
			nodes.Add(node);
			foreach (Node child in node.Children)
			{
				Collect(child, nodes);
			}
		}

		internal static void EnterTree(Node node)
		{
			node.OnEnter();
			foreach (Node child in node.Children.ToArray())
			{
				EnterTree(child);
			}
		}

		internal static void ExitTree(Node node)
		{
			node.OnExit();
			foreach (Node child in node.Children.ToArray())
			{
				ExitTree(child);
			}
		}

		/// <summary>The screen's sprite lines: each sprite placed directly in the scene, in child order.</summary>
		internal static void WriteSprites(Scene scene, TextWriter writer)
		{
			foreach (Node child in scene.Children)
			{
				SpriteBase sprite = child as SpriteBase;
				if (sprite == null) continue;
				string texture = "none";
				if (sprite.TextureInfo != null && sprite.TextureInfo.Texture != null && sprite.TextureInfo.Texture.Path != null)
				{
					texture = sprite.TextureInfo.Texture.Path;
				}
				writer.WriteLine("sprite: " + sprite.GetType().Name
					+ " at=(" + Device.Number(sprite.Position.X) + "," + Device.Number(sprite.Position.Y) + ")"
					+ " texture=" + texture);
			}
		}
	}
}
