/*
 * Runs one quiz session over a set of elements: each round takes a random element out of a
 * shrinking pool as the question and shows it beside six answer buttons. The constructor trims the
 * given elements to the difficulty's size, snapshots that set, builds a speech grammar from it and
 * starts the first round. SetupRound picks distractors, then NullOptions, AssignAnswerToOption and
 * SetRemainingOptions fill the six option fields in that order before SetText copies them to the
 * buttons. Clicks and recognized words both go to CheckAnswer; a miss flashes the right button on
 * a timer before the next round. When the pool is empty, the scores and missed elements go to a
 * PostGameScreen laid over this control.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Speech.Recognition;
using System.Windows.Forms;

namespace ElneNex.Forms {
	public class SessionScreen : UserControl {
		#region VARIABLES
			/// <summary>
			/// Ticks counted during the current flash; it runs from 1 to 4 and is reset to 0 when
			/// the flash ends.
			/// </summary>
			private int time;
			/// <summary>
			/// Counts of wrong and right answers, handed to the scoreboard at the end of the
			/// session.
			/// </summary>
			private int incorrect;
			private int correct;
			/// <summary>
			/// The button holding the correct answer after a miss; set by SetButtonToFlicker and
			/// recolored on each timer tick.
			/// </summary>
			private Button buttonToFlicker;

			/// <summary>
			/// Pool of elements not yet asked; each round removes its question from it, so the
			/// session has as many rounds as the pool holds after trimming.
			/// </summary>
			private readonly List<Element> elementList;
			/// <summary>
			/// Every element of the session's range, for the distractors of the last rounds.
			/// </summary>
			private readonly Element[] sessionElements;
			/// <summary>
			/// Each missed question is pushed here, so enumerating the stack yields the latest miss
			/// first. A question is pushed at most once, because the flash gate in CheckAnswer
			/// ignores further answers until the next round.
			/// </summary>
			private readonly Stack<Element> wrongAnswers = new Stack<Element> ();
			private readonly GussingGameType gameType;

			/// <summary>
			/// The current round's element; it is compared by reference with the option fields to
			/// judge answers.
			/// </summary>
			private Element question;
			/// <summary>
			/// The six elements behind the buttons, in button order; after SetupRound, exactly one
			/// of them is the question.
			/// </summary>
			private Element option1, option2, option3, option4, option5, option6;

			/// <summary>
			/// Null if creating the engine throws; the ?. calls in ShowScoreboard and Dispose allow
			/// for that.
			/// </summary>
			private SpeechRecognitionEngine speechRecogEngine;
		#endregion


		#region INIT
			/// <summary>
			/// Setting the difficulty trims elementList to its first N entries: 50 for Easy, 82 for
			/// Moderate and 118 otherwise. With 118 elements and Easy, RemoveRange(50, 68) keeps
			/// indexes 0 to 49; a list no longer than N is left whole. It must only be set after
			/// elementList exists.
			/// </summary>
			private Difficulty Difficulty {
				get => this.difficulty;
				set {
					this.difficulty = value;
					int stoppingCount;

					switch (this.difficulty) {
						case Difficulty.Easy:
							stoppingCount = 50;
							break;
						case Difficulty.Moderate:
							stoppingCount = 82;
							break;
						case Difficulty.Hard:
							stoppingCount = 118;
							break;
						default:
							stoppingCount = 118;
							break;
					}

					if (this.elementList.Count > stoppingCount)
						this.elementList.RemoveRange (stoppingCount, this.elementList.Count - stoppingCount);
				}
			}
			private Difficulty difficulty;


			/// <summary>
			/// Order matters here: the list copy must exist before Difficulty trims it, and
			/// sessionElements is taken after the trim, so the distractor set matches the session's
			/// range.
			/// </summary>
			public SessionScreen (IEnumerable<Element> elements, Difficulty difficulty,
					GussingGameType gameType) {
				InitializeComponent ();

				this.elementList = new List<Element> (elements);
				this.gameType = gameType;
				if (this.gameType == GussingGameType.PresentAcronym) {
					// In PresentAcronym the label shows full names instead of symbols, and the
					// designer's 36-point font is replaced by 15 points.
					this.labelQuestion.Font = new Font ("Microsoft Sans Serif", 15F);
				}
				this.Difficulty = difficulty;
				this.sessionElements = this.elementList.ToArray();
				// The grammar is built before the first question leaves the pool, so its answer
				// can be spoken too.
				this.SetupSpeechRecognition();
				this.SetupRound();
			}
		

			/// <summary>
			/// Loads a grammar with one phrase per session element and starts continuous
			/// recognition, so every recognized utterance raises SpeechRecognized without
			/// restarting the engine.
			/// </summary>
			private void SetupSpeechRecognition () {
				try {
					this.speechRecogEngine = new SpeechRecognitionEngine();
					this.speechRecogEngine.SetInputToDefaultAudioDevice();
					this.speechRecogEngine.SpeechRecognized += this.speechRecogEngine_SpeechRecognized;

					// The phrases are what the buttons will show: names, or symbols in PresentAcronym.
					var choices = new Choices (this.elementList.Select (element =>
						this.gameType == GussingGameType.PresentElement ? element.Name : element.Symbol).ToArray());

					var grammarBuilder = new GrammarBuilder (choices);
					this.speechRecogEngine.LoadGrammar (new Grammar (grammarBuilder));
					this.speechRecogEngine.RecognizeAsync (RecognizeMode.Multiple);
				} catch (Exception) {
					// Any failure is swallowed, and the session then runs with button input only;
					// when a debugger is attached, it stops here.
					if (Debugger.IsAttached) Debugger.Break();
				}
			}


			/// <summary>
			/// Compares each recognized word with the six button texts, ignoring case, and answers
			/// with the first button that matches. Because the grammar covers the whole session, a
			/// spoken element that is not on a button this round matches nothing and is ignored.
			/// </summary>
			private void speechRecogEngine_SpeechRecognized (object sender, SpeechRecognizedEventArgs e) {
				foreach (RecognizedWordUnit wordUnit in e.Result.Words) {
					if (string.Equals (wordUnit.Text, this.buttonOption1.Text, StringComparison.CurrentCultureIgnoreCase)) {
						this.CheckAnswer (this.option1);
						break;
					} else if (string.Equals (wordUnit.Text, this.buttonOption2.Text, StringComparison.CurrentCultureIgnoreCase)) {
						this.CheckAnswer (this.option2);
						break;
					} else if (string.Equals (wordUnit.Text, this.buttonOption3.Text, StringComparison.CurrentCultureIgnoreCase)) {
						this.CheckAnswer (this.option3);
						break;
					} else if (string.Equals (wordUnit.Text, this.buttonOption4.Text, StringComparison.CurrentCultureIgnoreCase)) { 
						this.CheckAnswer (this.option4);
						break;
					} else if (string.Equals (wordUnit.Text, this.buttonOption5.Text, StringComparison.CurrentCultureIgnoreCase)) {
						this.CheckAnswer (this.option5);
						break;
					} else if (string.Equals (wordUnit.Text, this.buttonOption6.Text, StringComparison.CurrentCultureIgnoreCase)) {
						this.CheckAnswer (this.option6);
						break;
					}
				}
			}
		#endregion


		#region METHODS

		void SetupRound () {
			if (this.elementList.Count == 0) {
				this.ShowScoreboard ();
				return;
			}

			// Removing the question from the pool here is what moves the session forward; that
			// element cannot be asked again.
			this.question = GetRandomElement (this.elementList, true);
			var list = new List<Element>();

			// Preferred distractors are pool elements whose name starts with the same character as
			// the question's name or its symbol. For a question named Silver with symbol Ag, every
			// pool name starting with S or A qualifies. The character comparison is exact, so case
			// matters.
			foreach (Element element in this.elementList) {
				if (element.Name[0] == this.question.Name[0] &&
				    element != this.question) list.Add (element);
				else if (element.Name[0] == this.question.Symbol[0] &&
				         element != this.question) list.Add (element);
			}


			// Every session element except the current question, drawn from only when five or
			// fewer remain in the pool; it is rebuilt each round because the question changes.
			var elementListCopy = this.sessionElements.Where (element => element != this.question).ToList();

			while (list.Count < 5) {
				// With five or fewer left in the pool, the distractors come from the session's
				// other elements, and repeats are allowed.
				if (this.elementList.Count <= 5)
					list.Add (GetRandomElement (elementListCopy));
				else {
					// With more than five left in the pool, at least six distinct candidates
					// exist, enough for five distinct distractors. list can end with more than
					// five entries when many names share the starting character.
					var randomElement = GetRandomElement (this.elementList);
					if (!list.Contains (randomElement))
						list.Add (randomElement);
				}
			}

			// main engine of the program, this is what does all the calcualtions to make sure a positive
			// result is there
			this.NullOptions();
			// The three calls run in this order: clear the options, place the answer in one random
			// slot, then fill the five slots still null from list. list holds at least five
			// entries, so the five draws never run out, and any surplus stays unused.
			this.AssignAnswerToOption();
			this.SetRemainingOptions (list);
			SetText();
		}


		/// <summary>
		/// Each pick is removed from the given list, so no entry of it fills two slots in the same
		/// round.
		/// </summary>
		private void SetRemainingOptions (IList<Element> elements) {
			if (this.option1 == null) this.option1 = GetRandomElement (elements, true);
			if (this.option2 == null) this.option2 = GetRandomElement (elements, true);
			if (this.option3 == null) this.option3 = GetRandomElement (elements, true);
			if (this.option4 == null) this.option4 = GetRandomElement (elements, true);
			if (this.option5 == null) this.option5 = GetRandomElement (elements, true);
			if (this.option6 == null) this.option6 = GetRandomElement (elements, true);
		}


		private void AssignAnswerToOption () {
			var rand = new Random();
			// Next(1, 7) returns 1 to 6, so exactly one case runs and one slot holds the answer.
			var randomNum = rand.Next (1, 7);

			switch (randomNum) {
				case 1:
					this.option1 = this.question;
					break;
				case 2:
					this.option2 = this.question;
					break;
				case 3:
					this.option3 = this.question;
					break;
				case 4:
					this.option4 = this.question;
					break;
				case 5:
					this.option5 = this.question;
					break;
				case 6:
					this.option6 = this.question;
					break;
			}
		}


		// makes the options null to prepare for new values
		private void NullOptions () => this.option6 = this.option5 = this.option4 =
		                                                this.option3 = this.option2 = this.option1 = null;


		/// <summary>
		/// The PostGameScreen fills this control and is brought in front of the question and
		/// buttons, which stay underneath; the counts and the missed-elements stack are passed to
		/// it.
		/// </summary>
		private void ShowScoreboard () {
			// The session is over, so no later utterance may answer its last question again.
			this.speechRecogEngine?.Dispose();
			var scoreboard = new PostGameScreen();
			scoreboard.SetMismatchCount (this.incorrect);
			scoreboard.SetMatchCount (this.correct);
			scoreboard.ListElements (this.wrongAnswers);

			this.Controls.Add (scoreboard);
			scoreboard.Dock = DockStyle.Fill;
			scoreboard.BringToFront();
		}


		/// <summary>
		/// The button texts set here are also what speech input is matched against. PresentElement
		/// shows the symbol and offers names, and PresentAcronym does the reverse.
		/// </summary>
		private void SetText () {
			if (this.gameType == GussingGameType.PresentElement) {
                this.buttonOption1.Text = this.option1.Name;
                this.buttonOption2.Text = this.option2.Name;
                this.buttonOption3.Text = this.option3.Name;
                this.buttonOption4.Text = this.option4.Name;
                this.buttonOption5.Text = this.option5.Name;
                this.buttonOption6.Text = this.option6.Name;
				this.labelQuestion.Text = this.question.Symbol;
			} else {
                this.buttonOption1.Text = this.option1.Symbol;
                this.buttonOption2.Text = this.option2.Symbol;
                this.buttonOption3.Text = this.option3.Symbol;
                this.buttonOption4.Text = this.option4.Symbol;
                this.buttonOption5.Text = this.option5.Symbol;
                this.buttonOption6.Text = this.option6.Symbol;
				this.labelQuestion.Text = this.question.Name;
			}
		}


		/// <summary>
		/// Finds the button whose option is the question by reference. AssignAnswerToOption places
		/// the question in one slot and every distractor source excludes it, so one branch matches
		/// after SetupRound.
		/// </summary>
		private void SetButtonToFlicker () {
			if (this.question == this.option1)
				this.buttonToFlicker = this.buttonOption1;
			else if (this.question == this.option2)
				this.buttonToFlicker = this.buttonOption2;
			else if (this.question == this.option3)
				this.buttonToFlicker = this.buttonOption3;
			else if (this.question == this.option4)
				this.buttonToFlicker = this.buttonOption4;
			else if (this.question == this.option5)
				this.buttonToFlicker = this.buttonOption5;
			else if (this.question == this.option6)
				this.buttonToFlicker = this.buttonOption6;
		}


		// gets random element and returns it
		static Element GetRandomElement (IList<Element> list, bool removeItem = false) {
			var random = new Random();
			// Next(0, Count) yields an index from 0 to Count − 1; an empty list has no valid
			// index, so callers must pass at least one element.
			var randomIndex = random.Next (0, list.Count);
			var element = list[randomIndex];

			// if has to be removed, then remove
			if (removeItem)
				list.RemoveAt (randomIndex);

			return element;
		}
		#endregion


		#region GUI EVENTS

		/// <summary>
		/// Each button forwards its own option field, so clicks and speech share one judging path
		/// in CheckAnswer.
		/// </summary>
		private void buttonOption1_Click (object sender, EventArgs e) => this.CheckAnswer (this.option1);
		private void buttonOption2_Click (object sender, EventArgs e) => this.CheckAnswer (this.option2);
		private void buttonOption3_Click (object sender, EventArgs e) => this.CheckAnswer (this.option3);
		private void buttonOption4_Click (object sender, EventArgs e) => this.CheckAnswer (this.option4);
		private void buttonOption5_Click (object sender, EventArgs e) => this.CheckAnswer (this.option5);
		private void buttonOption6_Click (object sender, EventArgs e) => this.CheckAnswer (this.option6);


		/// <summary>
		/// A right answer moves on at once. A wrong one is counted and recorded, and the next round
		/// starts only when the flash ends; answers given during the flash are ignored.
		/// </summary>
		private void CheckAnswer (Element answer) {
			// This gate keeps a round from counting a second miss or a late right answer while its
			// flash is still running.
			if (this.timerFlicker.Enabled) return;
			// Reference comparison: the answer is right only if it is the very element chosen as
			// the question.
			if (answer == this.question) {
				this.correct++;
				this.SetupRound();
			} else {
				// The button is found before the timer starts, because the first tick already
				// recolors it.
				this.SetButtonToFlicker();
				this.timerFlicker.Start();
				this.incorrect++;
				// The question, not the chosen answer, is recorded, so the stack holds the
				// elements the player failed to identify.
				this.wrongAnswers.Push (this.question);
			}
		}


		/// <summary>
		/// At a 200 ms interval, the button starts at LightSteelBlue and turns LightCoral, blue,
		/// then coral on ticks 1 to 3. Tick 4 ends the flash about 800 ms after the miss and
		/// restores blue.
		/// </summary>
		private void timerFlicker_Tick (object sender, EventArgs e) {
			if (++this.time == 4) {
				// stop flickering, reset color, reset flickering
				this.timerFlicker.Stop();
				// The timer is already stopped, so the CheckAnswer gate is open again once
				// SetupRound shows the next question; time returns to 0 for the next miss.
				this.time = 0;
				this.SetupRound();
				// buttonToFlicker still refers to the missed round's button, which tick 3 left
				// coral; this puts it back to the designer color.
				this.buttonToFlicker.BackColor = Color.LightSteelBlue;
				return;
			}

			// change color
			this.buttonToFlicker.BackColor = this.buttonToFlicker.BackColor == Color.LightSteelBlue
				? Color.LightCoral
				: Color.LightSteelBlue;
		}
		#endregion


		/// <summary>
		/// Releases the speech engine along with the control, and the container that owns the flash
		/// timer.
		/// </summary>
		protected override void Dispose (bool disposing) {
			if (disposing)
				this.speechRecogEngine?.Dispose();
			if (disposing && components != null) components.Dispose();
			base.Dispose (disposing);
		}


		#region DESIGNER
		private System.ComponentModel.IContainer components = null;
		private Label labelQuestion;
		private Button buttonOption6;
		private Button buttonOption5;
		private Button buttonOption4;
		private Button buttonOption3;
		private Button buttonOption2;
		private Button buttonOption1;
		private Timer timerFlicker;


		private void InitializeComponent () {
			// The container owns the timer created below, so disposing components also disposes
			// timerFlicker.
			this.components = new System.ComponentModel.Container();
			this.labelQuestion = new Label();
			this.buttonOption6 = new Button();
			this.buttonOption5 = new Button();
			this.buttonOption4 = new Button();
			this.buttonOption3 = new Button();
			this.buttonOption2 = new Button();
			this.buttonOption1 = new Button();
			this.timerFlicker = new Timer (this.components);
			this.SuspendLayout();
			// 
			// labelQuestion
			// 
			this.labelQuestion.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.labelQuestion.BackColor = Color.White;
			this.labelQuestion.BorderStyle = BorderStyle.FixedSingle;
			this.labelQuestion.Font = new Font ("Microsoft Sans Serif", 36F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
			this.labelQuestion.Location = new Point (12, 8);
			this.labelQuestion.Name = "labelQuestion";
			this.labelQuestion.Size = new Size (380, 99);
			this.labelQuestion.TabIndex = 13;
			// Design-time text; SetText replaces it in the first round, which runs inside the
			// constructor.
			this.labelQuestion.Text = "Uuq";
			this.labelQuestion.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// buttonOption6
			// 
			this.buttonOption6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// LightSteelBlue here is the color the flash timer toggles from and restores, so the
			// two must stay the same.
			this.buttonOption6.BackColor = Color.LightSteelBlue;
			this.buttonOption6.FlatStyle = FlatStyle.Popup;
			this.buttonOption6.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption6.Location = new Point (205, 209);
			this.buttonOption6.Name = "buttonOption6";
			this.buttonOption6.Size = new Size (187, 42);
			this.buttonOption6.TabIndex = 12;
			this.buttonOption6.Text = "Option 6";
			this.buttonOption6.UseVisualStyleBackColor = false;
			this.buttonOption6.Click += new EventHandler (this.buttonOption6_Click);
			// 
			// buttonOption5
			// 
			this.buttonOption5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonOption5.BackColor = Color.LightSteelBlue;
			this.buttonOption5.FlatStyle = FlatStyle.Popup;
			this.buttonOption5.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption5.Location = new Point (12, 209);
			this.buttonOption5.Name = "buttonOption5";
			this.buttonOption5.Size = new Size (187, 42);
			this.buttonOption5.TabIndex = 11;
			this.buttonOption5.Text = "Option 5";
			this.buttonOption5.UseVisualStyleBackColor = false;
			this.buttonOption5.Click += new EventHandler (this.buttonOption5_Click);
			// 
			// buttonOption4
			// 
			this.buttonOption4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonOption4.BackColor = Color.LightSteelBlue;
			this.buttonOption4.FlatStyle = FlatStyle.Popup;
			this.buttonOption4.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption4.Location = new Point (205, 161);
			this.buttonOption4.Name = "buttonOption4";
			this.buttonOption4.Size = new Size (187, 42);
			this.buttonOption4.TabIndex = 10;
			this.buttonOption4.Text = "Option 4";
			this.buttonOption4.UseVisualStyleBackColor = false;
			this.buttonOption4.Click += new EventHandler (this.buttonOption4_Click);
			// 
			// buttonOption3
			// 
			this.buttonOption3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonOption3.BackColor = Color.LightSteelBlue;
			this.buttonOption3.FlatStyle = FlatStyle.Popup;
			this.buttonOption3.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption3.Location = new Point (12, 161);
			this.buttonOption3.Name = "buttonOption3";
			this.buttonOption3.Size = new Size (187, 42);
			this.buttonOption3.TabIndex = 9;
			this.buttonOption3.Text = "Option 3";
			this.buttonOption3.UseVisualStyleBackColor = false;
			this.buttonOption3.Click += new EventHandler (this.buttonOption3_Click);
			// 
			// buttonOption2
			// 
			this.buttonOption2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonOption2.BackColor = Color.LightSteelBlue;
			this.buttonOption2.FlatStyle = FlatStyle.Popup;
			this.buttonOption2.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption2.Location = new Point (205, 113);
			this.buttonOption2.Name = "buttonOption2";
			this.buttonOption2.Size = new Size (187, 42);
			this.buttonOption2.TabIndex = 8;
			this.buttonOption2.Text = "Option 2";
			this.buttonOption2.UseVisualStyleBackColor = false;
			this.buttonOption2.Click += new EventHandler (this.buttonOption2_Click);
			// 
			// buttonOption1
			// 
			this.buttonOption1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonOption1.BackColor = Color.LightSteelBlue;
			this.buttonOption1.FlatStyle = FlatStyle.Popup;
			this.buttonOption1.Font = new Font ("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			this.buttonOption1.Location = new Point (12, 113);
			this.buttonOption1.Name = "buttonOption1";
			this.buttonOption1.Size = new Size (187, 42);
			this.buttonOption1.TabIndex = 7;
			this.buttonOption1.Text = "Option 1";
			this.buttonOption1.UseVisualStyleBackColor = false;
			this.buttonOption1.Click += new EventHandler (this.buttonOption1_Click);
			// 
			// timerFlicker
			// 
			this.timerFlicker.Interval = 200;
			// The 200 ms interval set above and the four-tick count in timerFlicker_Tick together
			// fix how long a miss is shown.
			this.timerFlicker.Tick += new EventHandler (this.timerFlicker_Tick);
			// 
			// SessionScreen
			// 
			this.AutoScaleDimensions = new SizeF (6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add (this.labelQuestion);
			this.Controls.Add (this.buttonOption6);
			this.Controls.Add (this.buttonOption5);
			this.Controls.Add (this.buttonOption4);
			this.Controls.Add (this.buttonOption3);
			this.Controls.Add (this.buttonOption2);
			this.Controls.Add (this.buttonOption1);
			this.Name = "SessionScreen";
			this.Size = new Size (402, 262);
			this.ResumeLayout (false);
		}
		#endregion
	}
}
