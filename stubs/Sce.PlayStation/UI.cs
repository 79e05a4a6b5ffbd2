// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The UI toolkit (Sce.PlayStation.HighLevel.UI): scenes, widgets and the UI scene stack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	// ---------------------------------------------------------------- enums

	public enum ImageScaleType
	{
		Stretch,
		AspectOutside
	}

	public enum ButtonStyle
	{
		Custom
	}

	public enum LineBreak
	{
		Character
	}

	public enum HorizontalAlignment
	{
		Center,
		Right
	}

	[Flags]
	public enum Anchors
	{
		None = 0,
		Height = 1
	}

	public enum LayoutOrientation
	{
		Horizontal,
		Vertical
	}

	public enum ScrollBarVisibility
	{
		ScrollableVisible
	}

	public enum FourWayDirection
	{
		Up,
		Down,
		Left,
		Right
	}

	// ---------------------------------------------------------------- small values

	/// <summary>A colour, components 0..1. Kept only: nothing is drawn.</summary>
	public struct UIColor
	{
		internal float Red;
		internal float Green;
		internal float Blue;
		internal float Opacity;

		public UIColor(float r, float g, float b, float a)
		{
			Red = r;
			Green = g;
			Blue = b;
			Opacity = a;
		}
	}

	/// <summary>Edges of a stretchable button image. Kept only.</summary>
	public struct NinePatchMargin
	{
		internal int Left;
		internal int Top;
		internal int Right;
		internal int Bottom;

		public NinePatchMargin(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}

	/// <summary>A font for widget text: the system font, or a font file that must exist.</summary>
	public class UIFont
	{
		internal string FilePath;
		internal int Size;
		internal FontStyle Style;

		public UIFont(FontAlias alias, int size, FontStyle style)
		{
			Size = size;
			Style = style;
		}

		public UIFont(string path, int size, FontStyle style)
		{
			Device.RequireFile(path);
			FilePath = path;
			Size = size;
			Style = style;
		}
	}

	/// <summary>An image file for widgets; the file must exist.</summary>
	public class ImageAsset : IDisposable
	{
		private string filePath;

		public ImageAsset(string path)
			: this(path, false)
		{
		}

		/// <summary>
		/// Here asyncLoad is ignored and no image is read: the constructor only requires the file
		/// to exist and keeps its path. The SDK loads the image, and with asyncLoad true it does so
		/// in the background.
		/// </summary>
		public ImageAsset(string path, bool asyncLoad)
		{
			Device.RequireFile(path);
			filePath = path;
		}

		public string FilePath
		{
			get { return filePath; }
		}

		/// <summary>
		/// This stub's Dispose is empty, while the SDK's ImageAsset frees its loaded image here.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class CustomButtonImageSettings
	{
		public CustomButtonImageSettings()
		{
		}

		public ImageAsset BackgroundNormalImage { get; set; }
		public ImageAsset BackgroundPressedImage { get; set; }
		public ImageAsset BackgroundDisabledImage { get; set; }
		public NinePatchMargin BackgroundNinePatchMargin { get; set; }
	}

	public class TextShadowSettings
	{
		public TextShadowSettings()
		{
		}

		public UIColor Color { get; set; }
		public float HorizontalOffset { get; set; }
		public float VerticalOffset { get; set; }
	}

	public class TouchEventArgs : EventArgs
	{
		internal TouchEventArgs()
		{
		}
	}

	public class PopupSelectionChangedEventArgs : EventArgs
	{
		internal int OldIndex;
		internal int NewIndex;

		internal PopupSelectionChangedEventArgs(int oldIndex, int newIndex)
		{
			OldIndex = oldIndex;
			NewIndex = newIndex;
		}
	}

	// ---------------------------------------------------------------- transitions and effects

	/// <summary>How a scene change looks. The stand-in switches at once, so a transition is only a tag.</summary>
	public abstract class Transition
	{
		internal Transition()
		{
		}
	}

	public class CrossFadeTransition : Transition
	{
		public CrossFadeTransition()
		{
		}
	}

	public class SlideTransition : Transition
	{
		public SlideTransition()
		{
		}
	}

	/// <summary>Slides a widget into its place. Here it is there at once: visible, where it was laid out.</summary>
	public class SlideInEffect
	{
		public SlideInEffect()
		{
		}

		public Widget Widget { get; set; }
		public FourWayDirection MoveDirection { get; set; }

		public void Start()
		{
			if (Widget != null)
			{
				Widget.Visible = true;
			}
		}
	}

	// ---------------------------------------------------------------- widgets

	/// <summary>A rectangle of the UI. Position is relative to the parent, in the scene's design space.</summary>
	public class Widget
	{
		internal Widget parent;

		internal Widget()
		{
			Visible = true;
			Enabled = true;
			Alpha = 1f;
		}

		public string Name { get; set; }
		public bool Visible { get; set; }
		public bool Enabled { get; set; }
		public float Alpha { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
		public Anchors Anchors { get; set; }

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		/// <summary>The widgets drawn inside this one, in drawing order (later ones on top).</summary>
		internal virtual IList<Widget> ContentWidgets
		{
			get { return EmptyList; }
		}

		internal static readonly IList<Widget> EmptyList = new Widget[0];
	}

	public class ContainerWidget : Widget
	{
		internal readonly List<Widget> children = new List<Widget>();

		internal ContainerWidget()
		{
		}

		public IEnumerable<Widget> Children
		{
			get { return new List<Widget>(children); }
		}

		public void AddChildLast(Widget child)
		{
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}
			ContainerWidget oldParent = child.parent as ContainerWidget;
			if (oldParent != null)
			{
				oldParent.children.Remove(child);
			}
			children.Add(child);
			child.parent = this;
		}

		internal override IList<Widget> ContentWidgets
		{
			get { return children; }
		}
	}

	/// <summary>The top widget of a scene: the whole design space.</summary>
	public class RootWidget : ContainerWidget
	{
		internal RootWidget()
		{
		}
	}

	public class Panel : ContainerWidget
	{
		public Panel()
		{
		}

		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class ImageBox : Widget
	{
		public ImageBox()
		{
		}

		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }
	}

	public class Button : Widget
	{
		public Button()
		{
		}

		public ImageAsset IconImage { get; set; }
		public ButtonStyle Style { get; set; }
		public CustomButtonImageSettings CustomImage { get; set; }
		public UIFont TextFont { get; set; }

		public event EventHandler<TouchEventArgs> TouchEventReceived;

		internal void RaiseTouch()
		{
			EventHandler<TouchEventArgs> handler = TouchEventReceived;
			if (handler != null)
			{
				handler(this, new TouchEventArgs());
			}
		}
	}

	public class Label : Widget
	{
		public Label()
		{
		}

		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public TextShadowSettings TextShadow { get; set; }
	}

	// ---------------------------------------------------------------- lists

	public delegate ListPanelItem ListItemCreator();

	public delegate void ListItemUpdater(ListPanelItem item);

	/// <summary>A row of a ListPanel, made by the panel's creator.</summary>
	public class ListPanelItem : Panel
	{
		protected ListPanelItem()
		{
		}

		public int Index { get; set; }
	}

	public class ListSection
	{
		internal string Title;
		internal int ItemCount;

		public ListSection(string title, int itemCount)
		{
			Title = title;
			ItemCount = itemCount;
		}
	}

	public class ListSectionCollection : IEnumerable<ListSection>
	{
		private readonly List<ListSection> sections = new List<ListSection>();

		public ListSectionCollection()
		{
		}

		public void Add(ListSection section)
		{
			sections.Add(section);
		}

		IEnumerator<ListSection> IEnumerable<ListSection>.GetEnumerator()
		{
			return sections.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return sections.GetEnumerator();
		}
	}

	/// <summary>A vertical list: one item per row of its sections, stacked from its top.</summary>
	public class ListPanel : Widget
	{
		private readonly List<Widget> items = new List<Widget>();
		private ListItemCreator creator;
		private ListItemUpdater updater;

		public ListPanel()
		{
		}

		public ScrollBarVisibility ScrollBarVisibility { get; set; }
		public ListSectionCollection Sections { get; set; }
		public bool ShowItemBorder { get; set; }
		public bool ShowSection { get; set; }
		public bool ShowEmptySection { get; set; }

		public void SetListItemCreator(ListItemCreator creator)
		{
			this.creator = creator;
		}

		public void SetListItemUpdater(ListItemUpdater updater)
		{
			this.updater = updater;
		}

		public void UpdateItems()
		{
			foreach (Widget old in items)
			{
				old.parent = null;
			}
			items.Clear();
			if (Sections == null || creator == null)
			{
				return;
			}
			int index = 0;
			float y = 0f;
			foreach (ListSection section in Sections)
			{
				for (int row = 0; row < section.ItemCount; row++)
				{
					ListPanelItem item = creator();
					if (item == null)
					{
						continue;
					}
					item.Index = index;
					item.Y = y;
					y += item.Height;
					items.Add(item);
					item.parent = this;
					if (updater != null)
					{
						updater(item);
					}
					index++;
				}
			}
		}

		internal override IList<Widget> ContentWidgets
		{
			get { return items; }
		}
	}

	/// <summary>A closed box showing the selected item; touched, it opens its items as rows below it.</summary>
	public class PopupList : Widget
	{
		private readonly List<string> listItems = new List<string>();
		internal bool IsOpen;

		public PopupList()
		{
			SelectedIndex = 0;
		}

		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public UIColor ListItemTextColor { get; set; }
		public UIFont ListItemFont { get; set; }
		public UIColor ListTitleTextColor { get; set; }
		public UIFont ListTitleFont { get; set; }
		public int SelectedIndex { get; set; }

		public List<string> ListItems
		{
			get { return listItems; }
		}

		public event EventHandler<PopupSelectionChangedEventArgs> SelectionChanged;

		internal string SelectedText
		{
			get
			{
				if (SelectedIndex >= 0 && SelectedIndex < listItems.Count)
				{
					return listItems[SelectedIndex];
				}
				return null;
			}
		}

		/// <summary>A row of the open list was touched: select it and close.</summary>
		internal void Choose(int row)
		{
			IsOpen = false;
			int old = SelectedIndex;
			if (row == old)
			{
				return;
			}
			SelectedIndex = row;
			EventHandler<PopupSelectionChangedEventArgs> handler = SelectionChanged;
			if (handler != null)
			{
				handler(this, new PopupSelectionChangedEventArgs(old, row));
			}
		}
	}

	// ---------------------------------------------------------------- scene and system

	/// <summary>A UI screen: a widget tree laid out in its design space (960 x 544 unless set).</summary>
	public class Scene
	{
		private readonly RootWidget root;

		public Scene()
		{
			root = new RootWidget();
			DesignWidth = UISystem.ScreenWidth;
			DesignHeight = UISystem.ScreenHeight;
			root.SetSize(DesignWidth, DesignHeight);
		}

		public RootWidget RootWidget
		{
			get { return root; }
		}

		public Transition Transition { get; set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }

		public event EventHandler Showing;
		public event EventHandler Shown;

		protected virtual void OnUpdate(float elapsedTime)
		{
		}

		internal void RunUpdate(float elapsedTime)
		{
			OnUpdate(elapsedTime);
		}

		internal void RaiseShowing()
		{
			EventHandler handler = Showing;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		internal void RaiseShown()
		{
			EventHandler handler = Shown;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}

	/// <summary>The UI scene stack, its frame update (touch delivery) and its text picture.</summary>
	public static class UISystem
	{
		internal const float ScreenWidth = 960f;
		internal const float ScreenHeight = 544f;
		internal const float FrameTime = 1f / 60f;

		private static readonly List<Scene> stack = new List<Scene>();
		private static int stackVersion;

		/// <summary>
		/// The stub stores these two transitions but never reads them, so PushScene and PopScene
		/// switch at once. The SDK plays them on push and pop.
		/// </summary>
		public static Transition ScenePushTransition { get; set; }
		public static Transition ScenePopTransition { get; set; }

		public static Scene CurrentScene
		{
			get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
		}

		/// <summary>
		/// This stub ignores the graphics context, while the SDK's UISystem uses it to set up its
		/// renderer.
		/// </summary>
		public static void Initialize(GraphicsContext graphics)
		{
		}

		/// <summary>
		/// This stub's Render is empty, so nothing is ever drawn. The SDK's Render draws the
		/// current scene with the context given to Initialize.
		/// </summary>
		public static void Render()
		{
		}

		public static void SetScene(Scene scene)
		{
			SetScene(scene, null);
		}

		/// <summary>
		/// Here the transition argument is ignored and the scene becomes current at once. Showing
		/// and Shown are raised one right after the other. The SDK animates the change with the
		/// transition.
		/// </summary>
		public static void SetScene(Scene scene, Transition transition)
		{
			stack.Clear();
			stackVersion++;
			if (scene != null)
			{
				stack.Add(scene);
				BecomeCurrent(scene);
			}
		}

		public static void PushScene(Scene scene)
		{
			if (scene == null)
			{
				throw new ArgumentNullException("scene");
			}
			stack.Add(scene);
			stackVersion++;
			BecomeCurrent(scene);
		}

		public static void PopScene()
		{
			if (stack.Count == 0)
			{
				return;
			}
			stack.RemoveAt(stack.Count - 1);
			stackVersion++;
			Scene revealed = CurrentScene;
			if (revealed != null)
			{
				BecomeCurrent(revealed);
			}
		}

		private static void BecomeCurrent(Scene scene)
		{
			scene.RaiseShowing();
			scene.RaiseShown();
		}

		/// <summary>One frame: the current scene's OnUpdate, then each touch to what lies under it.</summary>
		public static void Update(List<TouchData> touches)
		{
			Scene scene = CurrentScene;
			if (scene == null)
			{
				return;
			}
			int version = stackVersion;
			scene.RunUpdate(FrameTime);
			if (touches == null)
			{
				return;
			}
			foreach (TouchData touch in new List<TouchData>(touches))
			{
				if (stackVersion != version)
				{
					return;
				}
				float x = touch.X;
				float y = touch.Y;
				if (scene.DesignWidth != ScreenWidth || scene.DesignHeight != ScreenHeight)
				{
					x = x * scene.DesignWidth / ScreenWidth;
					y = y * scene.DesignHeight / ScreenHeight;
				}
				DeliverTouch(scene, x, y);
			}
		}

		/// <summary>A widget with its absolute position in the design space.</summary>
		private struct Placed
		{
			public Widget Widget;
			public float X;
			public float Y;
		}

		/// <summary>Every visible widget of the scene, depth first in drawing order, with absolute positions.</summary>
		private static List<Placed> VisibleWidgets(Scene scene)
		{
			List<Placed> result = new List<Placed>();
			Collect(scene.RootWidget.ContentWidgets, 0f, 0f, result);
			return result;
		}

		private static void Collect(IList<Widget> widgets, float originX, float originY, List<Placed> result)
		{
			foreach (Widget w in new List<Widget>(widgets))
			{
				if (!w.Visible)
				{
					continue;
				}
				Placed p = new Placed();
				p.Widget = w;
				p.X = originX + w.X;
				p.Y = originY + w.Y;
				result.Add(p);
				Collect(w.ContentWidgets, p.X, p.Y, result);
			}
		}

		private static bool Inside(float px, float py, float x, float y, float w, float h)
		{
			return px >= x && px < x + w && py >= y && py < y + h;
		}

		private static void DeliverTouch(Scene scene, float x, float y)
		{
			List<Placed> placed = VisibleWidgets(scene);

			// An open popup list lies above everything: the touch picks a row or just closes it.
			for (int i = placed.Count - 1; i >= 0; i--)
			{
				PopupList open = placed[i].Widget as PopupList;
				if (open == null || !open.IsOpen)
				{
					continue;
				}
				float h = open.Height;
				for (int row = 0; row < open.ListItems.Count; row++)
				{
					if (Inside(x, y, placed[i].X, placed[i].Y + h * (row + 1), open.Width, h))
					{
						open.Choose(row);
						return;
					}
				}
				open.IsOpen = false;
				return;
			}

			// Otherwise the topmost enabled button or popup list under the point (later ones lie on top).
			for (int i = placed.Count - 1; i >= 0; i--)
			{
				Widget w = placed[i].Widget;
				if (!w.Enabled || !(w is Button || w is PopupList))
				{
					continue;
				}
				if (!Inside(x, y, placed[i].X, placed[i].Y, w.Width, w.Height))
				{
					continue;
				}
				Button button = w as Button;
				if (button != null)
				{
					button.RaiseTouch();
				}
				else
				{
					((PopupList)w).IsOpen = true;
				}
				return;
			}
		}

		/// <summary>Prints the UI stack and the visible widgets of the top scene (the input script's `screen`).</summary>
		internal static void WriteScreen(TextWriter w)
		{
			List<string> names = new List<string>();
			foreach (Scene s in stack)
			{
				names.Add(s.GetType().Name);
			}
			w.WriteLine("ui: " + (names.Count == 0 ? "none" : string.Join(", ", names.ToArray())));
			Scene top = CurrentScene;
			if (top != null)
			{
				WriteWidgets(w, top.RootWidget.ContentWidgets, 0f, 0f, "  ");
			}
		}

		private static void WriteWidgets(TextWriter w, IList<Widget> widgets, float originX, float originY, string indent)
		{
			foreach (Widget widget in new List<Widget>(widgets))
			{
				if (!widget.Visible)
				{
					continue;
				}
				float x = originX + widget.X;
				float y = originY + widget.Y;
				string line = indent + widget.GetType().Name
					+ " name=" + (widget.Name ?? "")
					+ " at=(" + Num(x) + "," + Num(y) + ")"
					+ " size=(" + Num(widget.Width) + "," + Num(widget.Height) + ")";
				string text = TextOf(widget);
				if (text != null)
				{
					line += " text=\"" + OneLine(text) + "\"";
				}
				string image = ImageOf(widget);
				if (image != null)
				{
					line += " image=" + image;
				}
				line += " enabled=" + (widget.Enabled ? "True" : "False");
				w.WriteLine(line);

				PopupList popup = widget as PopupList;
				if (popup != null && popup.IsOpen)
				{
					for (int row = 0; row < popup.ListItems.Count; row++)
					{
						w.WriteLine(indent + "  PopupListItem at=(" + Num(x) + "," + Num(y + popup.Height * (row + 1)) + ")"
							+ " size=(" + Num(popup.Width) + "," + Num(popup.Height) + ")"
							+ " text=\"" + OneLine(popup.ListItems[row] ?? "") + "\"");
					}
				}
				WriteWidgets(w, widget.ContentWidgets, x, y, indent + "  ");
			}
		}

		private static string TextOf(Widget widget)
		{
			Label label = widget as Label;
			if (label != null)
			{
				return label.Text;
			}
			PopupList popup = widget as PopupList;
			if (popup != null)
			{
				return popup.SelectedText;
			}
			return null;
		}

		private static string ImageOf(Widget widget)
		{
			ImageBox box = widget as ImageBox;
			if (box != null)
			{
				return box.Image != null ? box.Image.FilePath : null;
			}
			Button button = widget as Button;
			if (button != null)
			{
				if (button.IconImage != null)
				{
					return button.IconImage.FilePath;
				}
				if (button.CustomImage != null && button.CustomImage.BackgroundNormalImage != null)
				{
					return button.CustomImage.BackgroundNormalImage.FilePath;
				}
			}
			return null;
		}

		private static string OneLine(string text)
		{
			return text.Replace("\r", "").Replace("\n", "\\n");
		}

		internal static string Num(float value)
		{
			double rounded = System.Math.Round((double)value, 2);
			if (rounded == 0)
			{
				rounded = 0;
			}
			return rounded.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}
}
