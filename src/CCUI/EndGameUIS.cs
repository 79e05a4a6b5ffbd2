/*
 * Builds the end-of-game congratulations screen as a UI scene with three stacked widgets: a grey
 * panel, a full-screen victory picture and a congratulations text image. The constructor lays them
 * out for landscape, then hides the text and swaps in a text image chosen by Global.Medieval. The
 * caller fades the text in through ImgText. SetWidgetLayout holds all sizes and positions for both
 * orientations and records which one is in use.
 */
using System;
using Sce.PlayStation.HighLevel.UI;

namespace CCUI
{
	public class EndGameUIS : Sce.PlayStation.HighLevel.UI.Scene
	{
		public EndGameUIS()
		{
			this.InitializeWidget();
			// Starts fully transparent; EndGameScene raises Alpha in steps of 0.01 once two
			// seconds have passed.
			ImgText.Alpha=0;
			// Replaces the image loaded in InitializeWidget, which is always the medieval text,
			// with the one for the current level set.
			var image = new Sce.PlayStation.HighLevel.UI.ImageAsset(CreaturesAndCastles.Global.Medieval ? "/Application/assets/congratstext.png" : "/Application/assets/congratstextdc.png", false);
			ImgText.Image=image;
		}
		
		public ImageBox ImgText
		{
			get
			{
				return this._imgText;
			}
			set
			{
				this._imgText = value;
			}
		}
		
		private Panel Panel_1;

		private ImageBox _imgVictoryGold;

		private ImageBox _imgText;

		private LayoutOrientation _currentLayoutOrientation;

		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
			this.Panel_1 = new Panel();
			this.Panel_1.Name = "Panel_1";
			this._imgVictoryGold = new ImageBox();
			this._imgVictoryGold.Name = "_imgVictoryGold";
			this._imgText = new ImageBox();
			this._imgText.Name = "_imgText";
			// Children are added back to front, so the text image draws over the victory picture,
			// which draws over the grey panel.
			this.RootWidget.AddChildLast(this.Panel_1);
			this.RootWidget.AddChildLast(this._imgVictoryGold);
			this.RootWidget.AddChildLast(this._imgText);
			this.Transition=new Sce.PlayStation.HighLevel.UI.CrossFadeTransition();
			
			this.Panel_1.BackgroundColor = new UIColor(0.600000f, 0.600000f, 0.600000f, 1.000000f);
			this.Panel_1.Clip=true;
			
			this._imgVictoryGold.Image=new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/victory.jpg");
			
			this._imgText.Image=new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/congratstext.png");
			
			// Layout must come after the widgets are created, because SetWidgetLayout dereferences
			// all three.
			this.SetWidgetLayout(orientation);
			
			this.UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Any value other than Vertical stretches all three widgets to the 960 by 544 design
			// size; Vertical uses small fixed boxes instead.
			if (orientation == LayoutOrientation.Vertical)
			{
				this.DesignWidth = 544f;
				this.DesignHeight = 960f;
				this.Panel_1.SetPosition(391f, 243f);
				this.Panel_1.SetSize(100f, 100f);
				this.Panel_1.Anchors = Anchors.None;
				this.Panel_1.Visible = true;
				this._imgVictoryGold.SetPosition(347f, 218f);
				this._imgVictoryGold.SetSize(200f, 200f);
				this._imgVictoryGold.Anchors = Anchors.None;
				this._imgVictoryGold.Visible = true;
				this._imgText.SetPosition(413f, 144f);
				this._imgText.SetSize(200f, 200f);
				this._imgText.Anchors = Anchors.None;
				this._imgText.Visible = true;
				
			}
			else
			{
				this.DesignWidth = 960f;
				this.DesignHeight = 544f;
				this.Panel_1.SetPosition(0f, 0f);
				this.Panel_1.SetSize(960f, 544f);
				this.Panel_1.Anchors = Anchors.None;
				this.Panel_1.Visible = true;
				this._imgVictoryGold.SetPosition(0f, 0f);
				this._imgVictoryGold.SetSize(960f, 544f);
				this._imgVictoryGold.Anchors = Anchors.None;
				this._imgVictoryGold.Visible = true;
				this._imgText.SetPosition(0f, 0f);
				this._imgText.SetSize(960f, 544f);
				this._imgText.Anchors = Anchors.None;
				this._imgText.Visible = true;
				
			}
			
			// Stored so onShowing and onShown can tell which layout is active.
			this._currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{}
		
		private void onShowing(object sender, EventArgs e)
		{
			if (this._currentLayoutOrientation == LayoutOrientation.Vertical)
			{
				return;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			if (this._currentLayoutOrientation == LayoutOrientation.Vertical)
			{
				return;
			}
		}
		

	}
}
