/*
 * Shows a leaderboard scene and submits scores to a network scoreboard service. SetScore hands a
 * new score to a thread-pool worker, which waits for a connection and posts under a lock. The
 * constructor builds and styles the widgets, then asks for the period boards; that callback parses
 * them into static data and chains a friends-board request, whose callback refreshes the list. The
 * popup's selected index picks which board the list shows, and the item updater reads rows by
 * index from the static data. OnUpdate keeps the status text current and fetches once when it
 * first sees a connection.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Services;
using Sce.PlayStation.HighLevel.JsonHelper;
using Sce.PlayStation.HighLevel.UI;
using System.Threading;

namespace CCUI
{
    public class ScoreBoardUI : Scene
    {
        public static void SetScore( string score )
        {
            // The check runs on the caller's thread before the worker starts, so previousScore
            // records what was queued, whatever the network outcome; sending the same value again
            // queues nothing.
            if (previousScore == score)
                return;
            Console.WriteLine("SetScore");
            previousScore = score;
            // submit score via a thread since most often done when the app is shutting down in real-time
            ThreadPool.QueueUserWorkItem(SetScoreT, score);
        }
        
        /// <summary>
        /// Receives the score boxed as object from QueueUserWorkItem and posts its ToString()
        /// value.
        /// </summary>
        private static void SetScoreT( object scoreObject )
        {
            Console.WriteLine("SetScoreT");
            // make sure the network is connected
            int counter = 0;
            // Polls once a second, at most 25 times. If the network comes up after 3 polls, the
            // loop exits with counter 3; if it never does, the loop gives up after about 25
            // seconds.
            while (Sce.PlayStation.Core.Services.Network.State != NetworkState.Connected && counter < 25)
            {
                Console.WriteLine("{0} {1}", Network.State, counter);
                Thread.Sleep(1000);
                counter++;
            }
            
            // Checked again because the loop can also end on the counter limit; in that case the
            // score is dropped without a retry.
            if (Sce.PlayStation.Core.Services.Network.State == NetworkState.Connected)
            {
                // Only one worker posts at a time, so scores queued in quick succession don't send
                // overlapping requests.
                lock (_scoreUpdateLock)
                {
                    try
                    {
                        // The token is read from Global.Medieval when the request is built, not
                        // when SetScore was called. The nested using blocks dispose the reader,
                        // response and request in that order, even when reading throws.
                        using (NetworkRequest request = JsonHelper.CreateRequest(new NetworkSetRequestData()
                                                     {
                                scoreboardToken = ScoreBoardUI.GetCorrectScoreBoardToken(),
                                score = scoreObject.ToString()}))
                        using (NetworkResponse response = request.GetResponse())
                        using (NetworkStreamReader reader = response.GetStreamReader()) 
                        {
                            // The response body is only logged; the worker does not parse it.
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed request drops the score, as one that finds no connection is
                        // dropped; thrown on this pool thread it would end the program.
                        Console.WriteLine(e.Message);
                    }
                } 
            }
        }
        
        /// <summary>
        /// Completes a request started with BeginGetResponse; AsyncState must carry that
        /// NetworkRequest, because the as cast yields null for anything else.
        /// </summary>
        public static void OnSetScore(IAsyncResult rs)
        {
            Console.WriteLine("OnSetScore");
            NetworkRequest request = rs.AsyncState as NetworkRequest;
            NetworkResponse response = request.EndGetResponse(rs);
        }
        
        /// <summary>
        /// Parsed period boards, shared by every instance; null until the first OnGetScoreboard
        /// completes, which is why readers check it first.
        /// </summary>
        static NetworkResponseData scoreboardData = null;
        /// <summary>
        /// Parsed friends board, filled by OnGetFriendsScoreboard; also null until then.
        /// </summary>
        static NetworkResponseData friendScoreboardData = null;
        static string scoreboardTokenMedieval = "MEDIEVAL_SCOREBOARD_TOKEN";
        static string scoreboardTokenDarkCastle = "DARK_CASTLE_SCOREBOARD_TOKEN";
        /// <summary>
        /// Static, so once one scene's OnUpdate has fetched, later instances rely on their
        /// constructor's fetch alone.
        /// </summary>
        static bool init = false;
        static string previousScore = "";
        /// <summary>
        /// Guards score submission only; the scoreboard fields are not read or written under it.
        /// </summary>
        private static object _scoreUpdateLock = new object();
        
private ImageBox ImageBox_1;
        private Label Label_1;
        private Label Label_2;
        private Label Label_3;
        private ListPanel listPanel;
        private Label connectionText;
        private PopupList typePopup;
        private Button _btnBack;
        private Label _lblTitle;
        /// <summary>
        /// Recorded by SetWidgetLayout and switched on by onShowing and onShown.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// Initialize Widget
        /// </summary>
        private void InitializeWidget()
        {
            // With no argument the scene starts in the landscape layout.
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Initialize Widget
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            // Every widget must exist before SetWidgetLayout and UpdateLanguage run, since both
            // dereference them without null checks. ImageBox_1 is added to RootWidget first, ahead
            // of the labels and the list.
            this.ImageBox_1 = new ImageBox();
            this.ImageBox_1.Name = "ImageBox_1";
            this.Label_1 = new Label();
            this.Label_1.Name = "Label_1";
            this.Label_2 = new Label();
            this.Label_2.Name = "Label_2";
            this.Label_3 = new Label();
            this.Label_3.Name = "Label_3";
            this.listPanel = new ListPanel();
            this.listPanel.Name = "listPanel";
            this.connectionText = new Label();
            this.connectionText.Name = "connectionText";
            this.typePopup = new PopupList();
            this.typePopup.Name = "typePopup";
            this._btnBack = new Button();
            this._btnBack.Name = "_btnBack";
            this._lblTitle = new Label();
            this._lblTitle.Name = "_lblTitle";
            this.RootWidget.AddChildLast(this.ImageBox_1);
            this.RootWidget.AddChildLast(this.Label_1);
            this.RootWidget.AddChildLast(this.Label_2);
            this.RootWidget.AddChildLast(this.Label_3);
            this.RootWidget.AddChildLast(this.listPanel);
            this.RootWidget.AddChildLast(this.connectionText);
            this.RootWidget.AddChildLast(this.typePopup);
            this.RootWidget.AddChildLast(this._btnBack);
            this.RootWidget.AddChildLast(this._lblTitle);
            
            Transition = new CrossFadeTransition();
            
            // 
            // ImageBox_1
            // 
            this.ImageBox_1.Image = new ImageAsset("/Application/assets/victory.jpg");
            // Keeps the image's aspect ratio while covering the whole box, so any overflow is
            // cropped rather than letterboxed.
            this.ImageBox_1.ImageScaleType = ImageScaleType.AspectOutside;
            // 
            // Label_1
            // 
            this.Label_1.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.Label_1.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.Label_1.LineBreak = LineBreak.Character;
            // 
            // Label_2
            // 
            this.Label_2.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.Label_2.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.Label_2.LineBreak = LineBreak.Character;
            // 
            // Label_3
            // 
            this.Label_3.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.Label_3.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.Label_3.LineBreak = LineBreak.Character;
            // 
            // listPanel
            // 
            this.listPanel.ScrollBarVisibility = ScrollBarVisibility.ScrollableVisible;
            // The creator builds each row; the updater set in the constructor fills it with data.
            this.listPanel.SetListItemCreator(ScoreBoardItemUI.Creator);
            // 
            // connectionText
            // 
            this.connectionText.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.connectionText.Font = new UIFont(FontAlias.System, 15, FontStyle.Regular);
            this.connectionText.LineBreak = LineBreak.Character;
            this.connectionText.HorizontalAlignment = HorizontalAlignment.Right;
            // 
            // typePopup
            // 
            this.typePopup.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.typePopup.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.typePopup.ListItemTextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.typePopup.ListItemFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            this.typePopup.ListTitleTextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this.typePopup.ListTitleFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            // 
            // _btnBack
            // 
            this._btnBack.IconImage = null;
            // Custom style draws the CustomImage backgrounds instead of the default button look;
            // zero nine-patch margins stretch each image as a whole.
            this._btnBack.Style = ButtonStyle.Custom;
            this._btnBack.CustomImage = new CustomButtonImageSettings()
            {
                BackgroundNormalImage = new ImageAsset("/Application/assets/back.png"),
                BackgroundPressedImage = new ImageAsset("/Application/assets/backhighlight.png"),
                BackgroundDisabledImage = null,
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0),
            };
            // 
            // _lblTitle
            // 
            this._lblTitle.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
            this._lblTitle.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            
            _lblTitle.LineBreak = LineBreak.Character;
            // A half-transparent grey copy of the text, offset 2 units right and down.
            _lblTitle.TextShadow = new TextShadowSettings()
            {
                Color = new UIColor(0.501961f, 0.501961f, 0.501961f, 0.498039f),
                HorizontalOffset = 2f,
                VerticalOffset = 2f
            };
            
            
            // Call layout function based on orientation
            SetWidgetLayout(orientation);

            UpdateLanguage();
        }

        /// <summary>
        /// Set Widget layout based on orientation
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            // Vertical gets a 544 by 960 design size; any other value falls through to the 960 by
            // 544 landscape layout.
            switch(orientation)
            {
                case LayoutOrientation.Vertical:
            this.DesignWidth = 544;
            this.DesignHeight = 960;
            this.ImageBox_1.SetPosition(0.0f, 0.0f);
            this.ImageBox_1.SetSize(200.0f, 200.0f);
            this.ImageBox_1.Anchors = Anchors.None;
            this.ImageBox_1.Visible = true;
            this.Label_1.SetPosition(7.0f, 7.0f);
            this.Label_1.SetSize(214.0f, 36.0f);
            this.Label_1.Anchors = Anchors.None;
            this.Label_1.Visible = true;
            this.Label_2.SetPosition(7.0f, 7.0f);
            this.Label_2.SetSize(214.0f, 36.0f);
            this.Label_2.Anchors = Anchors.None;
            this.Label_2.Visible = true;
            this.Label_3.SetPosition(7.0f, 7.0f);
            this.Label_3.SetSize(214.0f, 36.0f);
            this.Label_3.Anchors = Anchors.None;
            this.Label_3.Visible = true;
            this.listPanel.SetPosition(40.0f, 110.0f);
            this.listPanel.SetSize(854.0f, 400.0f);
            this.listPanel.Anchors = Anchors.None;
            this.listPanel.Visible = true;
            this.connectionText.SetPosition(-70.0f, 501.0f);
            this.connectionText.SetSize(214.0f, 36.0f);
            this.connectionText.Anchors = Anchors.None;
            this.connectionText.Visible = true;
            this.typePopup.SetPosition(586.0f, 25.0f);
            this.typePopup.SetSize(360.0f, 56.0f);
            this.typePopup.Anchors = Anchors.Height;
            this.typePopup.Visible = true;
            this._btnBack.SetPosition(-6.000000f, 455.0f);
            this._btnBack.SetSize(214.0f, 56.0f);
            this._btnBack.Anchors = Anchors.None;
            this._btnBack.Visible = true;
            this._lblTitle.SetPosition(20.0f, 10.0f);
            this._lblTitle.SetSize(214.0f, 36.0f);
            this._lblTitle.Anchors = Anchors.None;
            this._lblTitle.Visible = true;
            break;

        default:
            // The three headers are 300 wide at x 29, 329 and 630, so they span the width above
            // the list. The list runs from y 99 to 492, and the back button (490 plus 54 high)
            // ends at the bottom edge, 544.
            this.DesignWidth = 960;
            this.DesignHeight = 544;
            this.ImageBox_1.SetPosition(0.0f, 0.0f);
            this.ImageBox_1.SetSize(960.0f, 544.0f);
            this.ImageBox_1.Anchors = Anchors.None;
            this.ImageBox_1.Visible = true;
            this.Label_1.SetPosition(29.0f, 63.0f);
            this.Label_1.SetSize(300.0f, 36.0f);
            this.Label_1.Anchors = Anchors.None;
            this.Label_1.Visible = true;
            this.Label_2.SetPosition(329.0f, 63.0f);
            this.Label_2.SetSize(300.0f, 36.0f);
            this.Label_2.Anchors = Anchors.None;
            this.Label_2.Visible = true;
            this.Label_3.SetPosition(630.0f, 63.0f);
            this.Label_3.SetSize(300.0f, 36.0f);
            this.Label_3.Anchors = Anchors.None;
            this.Label_3.Visible = true;
            this.listPanel.SetPosition(20.0f, 99.0f);
            this.listPanel.SetSize(917.0f, 393.0f);
            this.listPanel.Anchors = Anchors.None;
            this.listPanel.Visible = true;
            this.connectionText.SetPosition(608.0f, 502.0f);
            this.connectionText.SetSize(329.0f, 30.0f);
            this.connectionText.Anchors = Anchors.None;
            this.connectionText.Visible = true;
            this.typePopup.SetPosition(577.0f, 0.0f);
            this.typePopup.SetSize(360.0f, 56.0f);
            this.typePopup.Anchors = Anchors.Height;
            this.typePopup.Visible = true;
            this._btnBack.SetPosition(0.0f, 490.0f);
            this._btnBack.SetSize(89.0f, 54.0f);
            this._btnBack.Anchors = Anchors.None;
            this._btnBack.Visible = true;
            this._lblTitle.SetPosition(20.0f, 10.0f);
            this._lblTitle.SetSize(506.0f, 36.0f);
            this._lblTitle.Anchors = Anchors.None;
            this._lblTitle.Visible = true;
                    break;
            }
            // Stored only after the switch, so the field always matches the positions just
            // applied.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Sets fixed English strings. The popup's item order is also the board key: index 0 is
        /// Friends, and indexes 1 to 4 are sent as their ToString() to the scoreboard data, so
        /// Weekly at index 2 becomes "2".
        /// </summary>
        public void UpdateLanguage()
        {
            // Text/Label
            this.Label_1.Text = ("Rank");
            // Text/Label
            this.Label_2.Text = ("Player");
            // Text/Label
            this.Label_3.Text = ("Score");
            // Text/Label
            this.connectionText.Text = "Server status: not connected.";

            // PopupList
            this.typePopup.ListItems.Clear();
            // ListItems were cleared first, so a second call replaces the five entries instead of
            // appending another five.
            this.typePopup.ListItems.AddRange(new string[]
                {
                    ("Friends"),
                    ("Daily"),
                    ("Weekly"),
                    ("Monthly"),
                    ("All Time")
                });
            // All Time is the default. Because it is above 0, the period boards, not friends, are
            // shown first.
            this.typePopup.SelectedIndex = 4;
            // Text/Label
            this._lblTitle.Text = ("label");
        }
        
        private void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    break;

                case LayoutOrientation.Horizontal:
                    break;
            }
        }
        
        private void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
                case LayoutOrientation.Vertical:
                    break;

                case LayoutOrientation.Horizontal:
                    break;
            }
        }

        
/// <summary>
/// InitializeWidget must come first because every statement below touches its widgets. The fonts
/// set here replace the system fonts chosen there: 36 for headers and popup, 24 for the status
/// line, 48 for the title.
/// </summary>
public  ScoreBoardUI()
        {
            // Initialize widget
            InitializeWidget();
            UIFont font = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 36, FontStyle.Regular);
            this.Label_1.Font = font;
            this.Label_2.Font = font;
            this.Label_3.Font = font;
            this.typePopup.Font = font;
            
            // Only the first frame of a touch on the back button pops the scene.
            this._btnBack.TouchEventReceived += delegate(object sender, TouchEventArgs e)
            {
                if (CreaturesAndCastles.Global.PreviousTouches.Count > 0)
                    return;
                // Leaves this scene and returns to the one beneath it on the UI system's scene
                // stack.
                UISystem.PopScene();
            };
            
            
            UIFont connectionFont = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 24, FontStyle.Regular);
            this.connectionText.Font = connectionFont;
            
            UIFont titleFont = new UIFont("/Application/Content/Fonts/CrashLandingBB.ttf", 48, FontStyle.Regular);
            this._lblTitle.Font = titleFont;
            // Chosen once from the same flag that GetCorrectScoreBoardToken uses, so the title
            // names the board being fetched.
            this._lblTitle.Text = CreaturesAndCastles.Global.Medieval ? "Medieval Scores" : "Dark Castle Scores";
            
            // Called for each row the list shows, after the creator has built it.
            this.listPanel.SetListItemUpdater(ListItemUpdater);
            
            // One section with zero items keeps the list empty until data arrives and PopupChanged
            // or OnGetScoreboard resizes it.
            ListSectionCollection sections = new ListSectionCollection()
            {
                new ListSection("",0)
            };
        
            this.listPanel.Sections = sections;
            	
        	listPanel.ShowItemBorder = false;
        	listPanel.ShowSection = false;
	        listPanel.ShowEmptySection = false;
            this.listPanel.UpdateItems();
            
            // Subscribed after UpdateLanguage already set SelectedIndex to 4, so that initial
            // selection does not raise PopupChanged.
            this.typePopup.SelectionChanged += PopupChanged;
            
            // Does nothing while offline; OnUpdate then fetches on the first connected frame.
            GetScoreboard();
        }

        protected override void OnUpdate(float elapsedTime)
        {
            // When the network is already up at construction, the first frame still fetches once
            // more, since init tracks only this method's own fetch.
            if (Network.State == NetworkState.Connected && !init)
            {
                init = true;
                GetScoreboard();
            }
            
            // Rewritten every frame, so the status line follows the network state even when no
            // fetch is running.
            if (Sce.PlayStation.Core.Services.Network.State != NetworkState.Connected)
            {
                this.connectionText.Text = "Server status: not connected.";
            }
            else if (Network.State == NetworkState.Connected)
            {
                this.connectionText.Text = "Server status: connected.";
            }
        }
        
        /// <summary>
        /// Index above 0 reads the period boards with the index string as the type key; index 0
        /// reads the friends board with the key "f". If the chosen board hasn't loaded, the method
        /// returns and the list keeps its previous row count.
        /// </summary>
        public void PopupChanged(object sender, PopupSelectionChangedEventArgs e)
        {
            int items = 0;
            if( typePopup.SelectedIndex > 0 )
            {
                if( scoreboardData == null )
                    return;
                items = scoreboardData.GetScoreCount(GetCorrectScoreBoardToken(), typePopup.SelectedIndex.ToString());
            }
            else
            {
                if( friendScoreboardData == null )
                    return;
                items = friendScoreboardData.GetScoreCount(GetCorrectScoreBoardToken(), "f");
            }
            // The row count lives in the single section, so a new section collection plus
            // UpdateItems is how the list grows or shrinks.
            ListSectionCollection sections = new ListSectionCollection()
            {
                new ListSection("",items)
            };
        
            this.listPanel.Sections = sections;
            this.listPanel.UpdateItems();
        }
        
        private void ListItemUpdater(ListPanelItem item)
        {
            // Rows are filled only once both boards are loaded; until then they stay as the
            // creator made them, and OnGetFriendsScoreboard's UpdateItems triggers the fill.
            if (scoreboardData == null || scoreboardData.scoreboard == null || friendScoreboardData == null || friendScoreboardData.scoreboard == null)
                return;
            // The cast relies on the creator set in InitializeWidget producing ScoreBoardItemUI
            // rows.
            ScoreBoardItemUI widget = (ScoreBoardItemUI)item;
            
            NetworkResponseData.ScoreData data = default(NetworkResponseData.ScoreData);
            if( typePopup.SelectedIndex > 0 )
            {
                data = scoreboardData.GetScoreData(GetCorrectScoreBoardToken(), typePopup.SelectedIndex.ToString(), item.Index);
            }
            else
            {
                data = friendScoreboardData.GetScoreData(GetCorrectScoreBoardToken(), "f", item.Index);
            }
            
            // Rows whose user name is empty are left untouched.
            if (data.user.Length > 0)
            {
                // Rank is the zero-based row index plus one, so row 0 shows "1". The last argument
                // marks the player's own row by comparing the name from the period boards with the
                // row's user, in the friends view too.
                widget.onUpdate((item.Index+1).ToString(), data.user, data.score, scoreboardData.username==data.user);
            }
        }
        
        public static string GetCorrectScoreBoardToken()
        {
            // Global.Medieval selects which of the two tokens is used for fetching, submitting and
            // reading data.
            return CreaturesAndCastles.Global.Medieval ? scoreboardTokenMedieval : scoreboardTokenDarkCastle;
        }
        
        /// <summary>
        /// One request asks for all four period boards for the current token at once; the response
        /// arrives through OnGetScoreboard. Offline calls send nothing.
        /// </summary>
        private void GetScoreboard()
        {
            if (Network.State == NetworkState.Connected)
            {
                NetworkRequest request = JsonHelper.CreateRequest(new NetworkGetRequestData()
                    {
                        serviceType = NetworkServiceType.Leaderboard,
                        scoreboardTokens = new[] { GetCorrectScoreBoardToken() },
                        scoreboardTypes = new NetworkScoreboardType[] 
                        { 
                            NetworkScoreboardType.AllTime, 
                            NetworkScoreboardType.Monthly, 
                            NetworkScoreboardType.Weekly, 
                            NetworkScoreboardType.Daily 
                        }
                    });
                request.BeginGetResponse(OnGetScoreboard);
            }
        }
        
        public void OnGetScoreboard(IAsyncResult rs)
        {
            NetworkRequest request = rs.AsyncState as NetworkRequest;
            // EndGetResponse runs before the try, so if it throws, no cleanup below runs; once the
            // reader exists, the finally block disposes reader, response and request even when
            // reading or parsing throws.
            NetworkResponse response = request.EndGetResponse(rs);
            NetworkStreamReader reader = response.GetStreamReader();
            try
            {
                string data =  reader.ReadToEnd();
                scoreboardData = JsonHelper.Parse(data);
            }
            finally
            {
                reader.Close();
                reader.Dispose();
                response.Dispose();
                request.Dispose();
            }
            
            // now get friends scoreboard
            request = JsonHelper.CreateRequest(new NetworkGetRequestData()
                {
                    scoreboardTokens = new string[] { GetCorrectScoreBoardToken() },
                    serviceType = NetworkServiceType.FriendsLeaderboard
                });
            request.BeginGetResponse(OnGetFriendsScoreboard);
            
            // Only the period views are resized here. With Friends selected, the row count stays
            // as it was, since OnGetFriendsScoreboard calls UpdateItems without resizing.
            if( typePopup.SelectedIndex > 0 )
            {
                // Uses the same index-as-key mapping as PopupChanged; for All Time that is "4".
                int items = scoreboardData.GetScoreCount(GetCorrectScoreBoardToken(), typePopup.SelectedIndex.ToString());
            	ListSectionCollection sections = new ListSectionCollection()
            	{
            	    new ListSection("",items)
            	};
        	
            	this.listPanel.Sections = sections;
            	this.listPanel.UpdateItems();
            }
        }

        public void OnGetFriendsScoreboard(IAsyncResult rs)
        {
            NetworkRequest request = rs.AsyncState as NetworkRequest;
            NetworkResponse response = request.EndGetResponse(rs);
            NetworkStreamReader reader = response.GetStreamReader();
            try
            {
                string data =  reader.ReadToEnd();
                // Replaces the friends data for every instance; ListItemUpdater reads it on the
                // next refresh.
                friendScoreboardData = JsonHelper.Parse(data);
            }
            finally
            {
                reader.Close();
                reader.Dispose();
                response.Dispose();
                request.Dispose();
            }
            
            // Now both boards may be loaded, so this refresh lets ListItemUpdater fill rows that
            // it skipped earlier.
            listPanel.UpdateItems();
            // Set directly here as well as in OnUpdate, which overwrites it on the next frame from
            // the network state.
            this.connectionText.Text = "Server status: connected.";
        }
    }
}
