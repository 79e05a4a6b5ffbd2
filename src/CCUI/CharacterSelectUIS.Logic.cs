/*
 * Keeps the orientation last applied by SetWidgetLayout and the arrow-fade state, and runs the
 * screen's entrance animation. onShowing hides the title, ImageBox_1, the choose image and both
 * hero buttons, and onShown then starts a slide-in effect on each of those five. Both handlers
 * branch on _currentLayoutOrientation, but their two branches do the same work.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;
using System;

namespace CCUI
{
	public partial class CharacterSelectUIS : Scene
	{
		
		/// <summary>
		/// Only the end of SetWidgetLayout writes this field; both show handlers read it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation; 

		/// <summary>
		/// Sets which way UpdateButtons moves the arrow fade: true while alpha rises toward 1,
		/// false while it falls toward 0.2. It starts false, so the first steps dim the arrows.
		/// </summary>
		private bool _increaseAlpha;
		/// <summary>
		/// Backing value for ArrowAlpha, written only through that property so the arrow buttons'
		/// Alpha always matches it.
		/// </summary>
		private float _arrowAlpha;

		/// <summary>
		/// The background, the settings button and both arrows stay visible, so only the five
		/// animated widgets are missing until onShown runs.
		/// </summary>
		private void onShowing(object sender, EventArgs e) 
        {
			switch(this._currentLayoutOrientation) {
				case LayoutOrientation.Vertical:
				{
                    _imageTitle.Visible = false;
                    ImageBox_1.Visible = false;
                    _imageChoose.Visible = false;
                    _buttonFemale.Visible = false;
                    _buttonMale.Visible = false;
					break;
				}
				
				default:
				{
                    _imageTitle.Visible = false;
                    ImageBox_1.Visible = false;
                    _imageChoose.Visible = false;
                    _buttonFemale.Visible = false;
                    _buttonMale.Visible = false;
					break;
				}
			}
		}	
		
		private void onShown(object sender, EventArgs e) 
        {
			
			// The five effects are started one after another in the same call, so they run
			// together.
			switch(this._currentLayoutOrientation) {
				case LayoutOrientation.Vertical:
				{
                    var effectTitle = new SlideInEffect();
                    effectTitle.Widget = _imageTitle;
                    effectTitle.MoveDirection = FourWayDirection.Down;
                    effectTitle.Start();
                    var effectLogo = new SlideInEffect();
                    effectLogo.Widget = ImageBox_1;
                    effectLogo.MoveDirection = FourWayDirection.Up;
                    effectLogo.Start();
                    var effectChoose = new SlideInEffect();
                    effectChoose.Widget = _imageChoose;
                    effectChoose.MoveDirection = FourWayDirection.Up;
                    effectChoose.Start();
                    var effectFemale = new SlideInEffect();
                    effectFemale.Widget = _buttonFemale;
                    effectFemale.MoveDirection = FourWayDirection.Left;
                    effectFemale.Start();
                    var effectMale = new SlideInEffect();
                    effectMale.Widget = _buttonMale;
                    effectMale.MoveDirection = FourWayDirection.Right;
                    effectMale.Start();

					break;
				}
				
				default:
				{
                    // The title moves down and ImageBox_1 and the choose image move up. The female
                    // button, on the right edge, moves left, and the male button, on the left
                    // edge, moves right.
                    var effectTitle = new SlideInEffect();
                    effectTitle.Widget = _imageTitle;
                    effectTitle.MoveDirection = FourWayDirection.Down;
                    effectTitle.Start();
                    var effectLogo = new SlideInEffect();
                    effectLogo.Widget = ImageBox_1;
                    effectLogo.MoveDirection = FourWayDirection.Up;
                    effectLogo.Start();
                    var effectChoose = new SlideInEffect();
                    effectChoose.Widget = _imageChoose;
                    effectChoose.MoveDirection = FourWayDirection.Up;
                    effectChoose.Start();
                    var effectFemale = new SlideInEffect();
                    effectFemale.Widget = _buttonFemale;
                    effectFemale.MoveDirection = FourWayDirection.Left;
                    effectFemale.Start();
                    var effectMale = new SlideInEffect();
                    effectMale.Widget = _buttonMale;
                    effectMale.MoveDirection = FourWayDirection.Right;
                    effectMale.Start();
					break;
				}
			}
		}
	}
}
