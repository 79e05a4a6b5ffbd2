namespace CCUI
{
	using Sce.PlayStation.Core;
	using Sce.PlayStation.Core.Imaging;
	using Sce.PlayStation.HighLevel.UI;

	/// <summary>
	/// One row of ScoreBoardUI's list: rank, player and score, each under its header in the
	/// 917-wide list. The row stays blank until onUpdate fills it.
	/// </summary>
	public class ScoreBoardItemUI : ListPanelItem
	{
		private Panel _panelCurrentUser;
		private Label _lblRank;
		private Label _lblUser;
		private Label _lblScore;

		public ScoreBoardItemUI()
		{
			this.InitializeWidget();
		}

		private void InitializeWidget()
		{
			// Construct all of the Widgets first
			this._panelCurrentUser = new Panel();
			this._panelCurrentUser.Name = "_panelCurrentUser";
			this._lblRank = new Label();
			this._lblRank.Name = "_lblRank";
			this._lblUser = new Label();
			this._lblUser.Name = "_lblUser";
			this._lblScore = new Label();
			this._lblScore.Name = "_lblScore";

			// Build the widget tree; the marker of the current user's row lies behind the text.
			this.AddChildLast(this._panelCurrentUser);
			this.AddChildLast(this._lblRank);
			this.AddChildLast(this._lblUser);
			this.AddChildLast(this._lblScore);

			this._panelCurrentUser.BackgroundColor = new UIColor(1.0f, 0.8f, 0.0f, 0.4f);
			this._lblRank.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this._lblRank.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this._lblRank.LineBreak = LineBreak.Character;
			this._lblUser.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this._lblUser.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this._lblUser.LineBreak = LineBreak.Character;
			this._lblScore.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			this._lblScore.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			this._lblScore.LineBreak = LineBreak.Character;

			// The list lies at x 20, so each label sits 20 left of its header in ScoreBoardUI.
			this.SetSize(917f, 40f);
			this._panelCurrentUser.SetPosition(0f, 0f);
			this._panelCurrentUser.SetSize(917f, 40f);
			this._panelCurrentUser.Visible = false;
			this._lblRank.SetPosition(9f, 2f);
			this._lblRank.SetSize(300f, 36f);
			this._lblUser.SetPosition(309f, 2f);
			this._lblUser.SetSize(300f, 36f);
			this._lblScore.SetPosition(610f, 2f);
			this._lblScore.SetSize(300f, 36f);
		}

		/// <summary>
		/// Makes the rows of ScoreBoardUI's list (ListPanel.SetListItemCreator).
		/// </summary>
		public static ListPanelItem Creator()
		{
			return new ScoreBoardItemUI();
		}

		public void onUpdate(string rank, string user, string score, bool isCurrentUser)
		{
			this._lblRank.Text = rank;
			this._lblUser.Text = user;
			this._lblScore.Text = score;
			this._panelCurrentUser.Visible = isCurrentUser;
		}
	}
}
