/*
 * Lets the player pick a game mode and a difficulty before a session, starting from the choices
 * held in application settings. The constructor builds the controls and then checks the saved
 * radio buttons. Hovering over a choice puts a description in the info label, and entering the
 * control's own surface puts back the default text kept in the label's Tag. Clicking Start reads
 * both groups and writes them back to the settings. It then hands the element array given through
 * SetElements to a new full-size SessionScreen in the same parent and disposes this screen, so
 * SetElements has to be called before Start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElneNex.Properties;

namespace ElneNex.Forms {
	public class PreGameScreen : UserControl {
		#region INIT
			/// <summary>
			/// The element set for the coming session, supplied by the owner through SetElements;
			/// this screen only forwards the reference when Start is clicked.
			/// </summary>
			private Element[] elements;


			public PreGameScreen () {
				// InitializeComponent must run first: it creates the radio buttons that
				// LoadDefaults checks, and it checks Moderate and Guess Element Name, which remain
				// when the saved values select nothing else.
				InitializeComponent();
				LoadDefaults();
			}


			private void LoadDefaults () {
				// Checking a radio button unchecks its siblings in the same group box, so setting
				// one button per group is enough to replace the designer's default.
				if (Settings.Default.GuessAcro)
					this.radioGuessAcro.Checked = true;
				else radioGuessName.Checked = true;

				// Only indexes 0, 1 and 2 are handled; any other saved value falls through and
				// leaves Moderate checked as the designer set it. The mapping must stay in step
				// with GetDifficulty, which writes the same indexes back.
				switch (Settings.Default.DifficultyIndex) {
					case 0:
						radioEasy.Checked = true;
						break;
					case 1:
						radioModerate.Checked = true;
						break;
					case 2:
						radioHardended.Checked = true;
						break;
				}
			}
		#endregion


		#region GUI EVENTS

		/// <summary>
		/// Each MouseEnter handler writes a description of the hovered option into labelInfo;
		/// leaving the button does not undo it, and the default text returns only through
		/// PreGameScreen_MouseEnter.
		/// </summary>
		private void radioGuessName_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = "An element acronym is presented and you must choose the matching element name.";


		private void radioGuessAcro_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = "An element name is presented and you must choose the matching element acronym.";


		/// <summary>
		/// The counts in these texts match the stopping counts SessionScreen uses for Hard,
		/// Moderate and Easy: 118, 82 and 50.
		/// </summary>
		private void radioHardended_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = "All 118 elements will be used for the session.";


		private void radioModerate_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = "Only the first 82 elements will be used for the session.";


		private void radioEasy_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = "Only the first 50 elements will be used for the session.";


		/// <summary>
		/// Tag holds the same default text the designer put in Text, so this restores the message
		/// shown before any hover.
		/// </summary>
		private void PreGameScreen_MouseEnter (object sender, EventArgs e) =>
			this.labelInfo.Text = (string) this.labelInfo.Tag;


		private void buttonStart_Click (object sender, EventArgs e) {
			// Acronym guessing presents the element name and asks for the symbol, which is the
			// PresentAcronym mode; otherwise the symbol is shown and a name is chosen.
			GussingGameType gameType = this.radioGuessAcro.Checked ? GussingGameType.PresentAcronym : GussingGameType.PresentElement;
			// GetDifficulty also stores the difficulty index in settings as a side effect. The
			// SessionScreen constructor already sets up its first round here, before the screen is
			// added to the parent.
			var sessionScreen = new SessionScreen (this.elements, this.GetDifficulty(), gameType) { Dock = DockStyle.Fill };
			Settings.Default.GuessAcro = this.radioGuessAcro.Checked;
			// Parent is read before Dispose, because disposing this control removes it from its
			// parent's Controls collection and leaves Parent null.
			Parent.Controls.Add (sessionScreen);
			this.Dispose();
		}
		#endregion


		/// <summary>
		/// Maps the checked radio button to a Difficulty and records its index in settings (0 Easy,
		/// 1 Moderate, 2 Hard), testing in that order.
		/// </summary>
		private Difficulty GetDifficulty () {
			if (this.radioEasy.Checked) {
				Settings.Default.DifficultyIndex = 0;
				return Difficulty.Easy;
			}

			if (this.radioModerate.Checked) {
				Settings.Default.DifficultyIndex = 1;
				return Difficulty.Moderate;
			}

			if (this.radioHardended.Checked) {
				Settings.Default.DifficultyIndex = 2;
				return Difficulty.Hard;
			}

			// Reached only when no difficulty button is checked; it returns Moderate and leaves
			// the saved index unchanged.
			return Difficulty.Moderate;
		}

		/// <summary>
		/// Stores the reference as given; SessionScreen copies the elements into its own list, so
		/// trimming and removals there leave this array untouched.
		/// </summary>
		public void SetElements (Element[] elements) => this.elements = elements;


		/// <summary>
		/// Disposes the designer container when one exists, then lets the base class dispose the
		/// child controls.
		/// </summary>
		protected override void Dispose (bool disposing) {
			if (disposing && components != null) components.Dispose();
			base.Dispose (disposing);
		}


		#region DESIGNER
		private System.ComponentModel.IContainer components = null;
		private RadioButton radioEasy;
		private RadioButton radioModerate;
		private RadioButton radioHardended;
		private GroupBox groupBox1;
		private Button buttonStart;
		private GroupBox groupBox2;
		private RadioButton radioGuessAcro;
		private RadioButton radioGuessName;
		private Label labelInfo;


		/// <summary>
		/// Difficulty buttons sit in one group box, mode buttons in another, the info label below
		/// them and Start in the lower right. Layout is suspended while the controls are created
		/// and placed, then resumed at the end.
		/// </summary>
		private void InitializeComponent () {
			this.radioEasy = new RadioButton();
			this.radioModerate = new RadioButton();
			this.radioHardended = new RadioButton();
			this.groupBox1 = new GroupBox();
			this.buttonStart = new Button();
			this.groupBox2 = new GroupBox();
			this.radioGuessAcro = new RadioButton();
			this.radioGuessName = new RadioButton();
			this.labelInfo = new Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioEasy
			// 
			this.radioEasy.AutoSize = true;
			this.radioEasy.Font = new Font ("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.radioEasy.Location = new Point (6, 19);
			this.radioEasy.Name = "radioEasy";
			this.radioEasy.Size = new Size (55, 18);
			this.radioEasy.TabIndex = 0;
			this.radioEasy.Text = "Easy";
			this.radioEasy.UseVisualStyleBackColor = true;
			this.radioEasy.MouseEnter += new EventHandler (this.radioEasy_MouseEnter);
			// 
			// radioModerate
			// 
			this.radioModerate.AutoSize = true;
			// Moderate is the designer's default difficulty, kept when the saved index is outside
			// 0 to 2.
			this.radioModerate.Checked = true;
			this.radioModerate.Font = new Font ("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.radioModerate.Location = new Point (6, 42);
			this.radioModerate.Name = "radioModerate";
			this.radioModerate.Size = new Size (85, 18);
			this.radioModerate.TabIndex = 1;
			this.radioModerate.TabStop = true;
			this.radioModerate.Text = "Moderate";
			this.radioModerate.UseVisualStyleBackColor = true;
			this.radioModerate.MouseEnter += new EventHandler (this.radioModerate_MouseEnter);
			// 
			// radioHardended
			// 
			this.radioHardended.AutoSize = true;
			this.radioHardended.Font = new Font ("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.radioHardended.Location = new Point (6, 65);
			this.radioHardended.Name = "radioHardended";
			this.radioHardended.Size = new Size (87, 18);
			this.radioHardended.TabIndex = 2;
			this.radioHardended.Text = "Hardened";
			this.radioHardended.UseVisualStyleBackColor = true;
			this.radioHardended.MouseEnter += new EventHandler (this.radioHardended_MouseEnter);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = Color.Transparent;
			this.groupBox1.Controls.Add (this.radioModerate);
			this.groupBox1.Controls.Add (this.radioHardended);
			this.groupBox1.Controls.Add (this.radioEasy);
			this.groupBox1.Font = new Font ("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.groupBox1.Location = new Point (6, 6);
			this.groupBox1.Margin = new Padding (6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size (115, 89);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "DIfficulty";
			// 
			// buttonStart
			// 
			this.buttonStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			// With the bottom-right anchor set just above, Start follows those edges when the
			// screen is resized.
			this.buttonStart.BackColor = Color.White;
			this.buttonStart.FlatStyle = FlatStyle.Flat;
			this.buttonStart.Font = new Font ("Verdana", 15.75F);
			this.buttonStart.Location = new Point (225, 192);
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Size = new Size (145, 47);
			this.buttonStart.TabIndex = 4;
			this.buttonStart.Text = "Start";
			this.buttonStart.UseVisualStyleBackColor = false;
			this.buttonStart.Click += new EventHandler (this.buttonStart_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = Color.Transparent;
			this.groupBox2.Controls.Add (this.radioGuessAcro);
			this.groupBox2.Controls.Add (this.radioGuessName);
			this.groupBox2.Font = new Font ("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.groupBox2.Location = new Point (133, 6);
			this.groupBox2.Margin = new Padding (6);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size (251, 89);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Game Mode";
			// 
			// radioGuessAcro
			// 
			this.radioGuessAcro.AutoSize = true;
			this.radioGuessAcro.Font = new Font ("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.radioGuessAcro.Location = new Point (13, 45);
			this.radioGuessAcro.Name = "radioGuessAcro";
			this.radioGuessAcro.Size = new Size (224, 22);
			this.radioGuessAcro.TabIndex = 6;
			this.radioGuessAcro.Text = "Guess Element Acronym";
			this.radioGuessAcro.UseVisualStyleBackColor = true;
			this.radioGuessAcro.MouseEnter += new EventHandler (this.radioGuessAcro_MouseEnter);
			// 
			// radioGuessName
			// 
			this.radioGuessName.AutoSize = true;
			// Guess Element Name is the designer default, replaced in LoadDefaults when the saved
			// setting asks for acronyms.
			this.radioGuessName.Checked = true;
			this.radioGuessName.Font = new Font ("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.radioGuessName.Location = new Point (13, 22);
			this.radioGuessName.Name = "radioGuessName";
			this.radioGuessName.Size = new Size (202, 22);
			this.radioGuessName.TabIndex = 6;
			this.radioGuessName.TabStop = true;
			this.radioGuessName.Text = "Guess Element Name";
			this.radioGuessName.UseVisualStyleBackColor = true;
			this.radioGuessName.MouseEnter += new EventHandler (this.radioGuessName_MouseEnter);
			// 
			// labelInfo
			// 
			this.labelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.labelInfo.BackColor = Color.Transparent;
			this.labelInfo.Font = new Font ("Verdana", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.labelInfo.Location = new Point (6, 101);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new Size (381, 88);
			this.labelInfo.TabIndex = 6;
			// Tag keeps a copy of the default text so PreGameScreen_MouseEnter can put it back
			// after a hover message has replaced Text.
			this.labelInfo.Tag = "You will not be able to see your score unless you finish the entire session. Voice input is accepted";
			this.labelInfo.Text = "You will not be able to see your score unless you finish the entire session. Voice input is accepted";
			// 
			// PreGameScreen
			// 
			this.AutoScaleDimensions = new SizeF (6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add (this.labelInfo);
			this.Controls.Add (this.groupBox2);
			this.Controls.Add (this.buttonStart);
			this.Controls.Add (this.groupBox1);
			this.Name = "PreGameScreen";
			this.Size = new Size (390, 260);
			// Entering the control's own surface, outside its child controls, restores the default
			// info text.
			this.MouseEnter += new EventHandler (this.PreGameScreen_MouseEnter);
			this.groupBox1.ResumeLayout (false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout (false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout (false);
		}
		#endregion
	}
}
