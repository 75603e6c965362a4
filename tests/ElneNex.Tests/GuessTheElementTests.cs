/*
 * Plays the Guess the Element window end to end on the test thread. OpenGame loads the shipped
 * elements and shows the form. Start ticks a difficulty and a mode on the pre-game screen and
 * clicks Start, and the rounds are then answered either by clicking option buttons found through
 * private fields or by typing lines into a replaced Console.In. Field comes from MainFormTests
 * through the static using. WaitFor pumps window messages, so anything the game defers to the
 * message loop, such as the delay after a wrong answer, can run. The tests check which elements
 * were asked, the score labels, the missed list, and that the pre-game choices persist in
 * Settings.Default.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElneNex.Forms;
using ElneNex.Properties;
using Xunit;
using static ElneNex.Tests.MainFormTests;

namespace ElneNex.Tests
{
    public class GuessTheElementTests
    {
        /// <summary>
        /// Standard input whose lines the test writes while the session runs.
        /// </summary>
        private sealed class TypedInput : TextReader
        {
            /// <summary>
            /// ReadLine blocks on this queue with no timeout (-1) until the test adds a line. Once
            /// CompleteAdding has been called and the queue is empty, it returns null, which a
            /// TextReader caller reads as end of input.
            /// </summary>
            public readonly BlockingCollection<string> Lines = new BlockingCollection<string>();

            public override string ReadLine()
            {
                string line;
                return Lines.TryTake(out line, -1) ? line : null;
            }
        }

        /// <summary>
        /// These are the private SessionScreen fields that hold the six candidate elements; entry i
        /// belongs to the button named "buttonOption" + (i + 1).
        /// </summary>
        private static readonly string[] OptionNames = { "option1", "option2", "option3", "option4", "option5", "option6" };

        /// <summary>
        /// The elements are set before Show, so the window has its data before it first appears.
        /// </summary>
        private static GuessTheElementForm OpenGame()
        {
            GuessTheElementForm form = new GuessTheElementForm();
            form.SetElements(ShippedElements());
            form.Show();
            return form;
        }

        private static SessionScreen Start(GuessTheElementForm form, string difficulty, string mode)
        {
            // Single also asserts that the form holds exactly one pre-game screen.
            PreGameScreen preGame = form.Controls.OfType<PreGameScreen>().Single();
            Field<RadioButton>(preGame, difficulty).Checked = true;
            Field<RadioButton>(preGame, mode).Checked = true;
            Field<Button>(preGame, "buttonStart").PerformClick();
            return form.Controls.OfType<SessionScreen>().Single();
        }

        private static Button ButtonOf(SessionScreen session, bool right)
        {
            Element question = Field<Element>(session, "question");
            // Array.FindIndex returns the first option whose == comparison with the question
            // equals right. With the question in option3, true gives index 2 and buttonOption3,
            // while false gives index 0 and buttonOption1.
            int index = Array.FindIndex(OptionNames, name => (Field<Element>(session, name) == question) == right);
            return Field<Button>(session, "buttonOption" + (index + 1));
        }

        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The loop polls for up to 10 seconds, and the final assert fails the test if the
            // condition is still false.
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                // DoEvents handles queued window messages on this thread, including the ticks of
                // any Windows Forms timer.
                Application.DoEvents();
            }
            Assert.True(condition());
        }

        [Fact]
        public void AnEasySessionAsksTheFirst50OnceAndEndsOnTheScoreboard()
        {
            using (GuessTheElementForm form = OpenGame())
            {
                SessionScreen session = Start(form, "radioEasy", "radioGuessAcro");
                List<string> asked = new List<string>();
                List<string> missed = new List<string>();

                while (!session.Controls.OfType<PostGameScreen>().Any())
                {
                    Element question = Field<Element>(session, "question");
                    // In acronym mode the label shows the element's name and the player picks its
                    // symbol.
                    Assert.Equal(question.Name, Field<Label>(session, "labelQuestion").Text);
                    asked.Add(question.Name);
                    // The 20th and 40th questions are answered wrong, so the 50 rounds give 48
                    // right and 2 wrong.
                    if (asked.Count % 20 == 0)
                    {
                        // Each miss is inserted at the front because the test expects the
                        // scoreboard to list misses newest first, each formatted as "Name
                        // (Symbol)".
                        missed.Insert(0, question.Name + " (" + question.Symbol + ")");
                        ButtonOf(session, false).PerformClick();
                        // After a wrong answer the next round is delayed, so the test pumps until
                        // the question changes or the scoreboard appears.
                        WaitFor(() => Field<Element>(session, "question") != question || session.Controls.OfType<PostGameScreen>().Any());
                    }
                    else
                    {
                        // The loop reads the next question right after this click, so a right
                        // answer must advance the round without pumping.
                        ButtonOf(session, true).PerformClick();
                    }
                }

                // Sorting both sides makes the check ignore the order in which questions were
                // asked, while any repeat or gap makes the lists differ. Easy mode must therefore
                // ask each of the first 50 elements of the file exactly once.
                Assert.Equal(ShippedElements().Take(50).Select(e => e.Name).OrderBy(n => n), asked.OrderBy(n => n));
                PostGameScreen scoreboard = session.Controls.OfType<PostGameScreen>().Single();
                Assert.Equal("Right: 48", Field<Label>(scoreboard, "labelMatches").Text);
                Assert.Equal("Wrong: 2", Field<Label>(scoreboard, "labelMismatches").Text);
                Assert.Equal(missed, Field<ListBox>(scoreboard, "listBoxMissed").Items.Cast<string>());
            }
        }

        [Fact]
        public void AWrongAnswerIsCountedAndTheNextRoundComesAfterTheFlicker()
        {
            using (GuessTheElementForm form = OpenGame())
            {
                SessionScreen session = Start(form, "radioHardended", "radioGuessName");
                Element question = Field<Element>(session, "question");
                // The right button is captured before the clicks so its colour can be followed
                // through the delay.
                Button right = ButtonOf(session, true);

                // Clicking a wrong option twice and then the right one counts only one wrong
                // answer and keeps the question. Clicks made during the delay have no effect, as
                // the final check of correct shows.
                ButtonOf(session, false).PerformClick();
                ButtonOf(session, false).PerformClick();
                right.PerformClick();

                Assert.Equal(1, Field<int>(session, "incorrect"));
                Assert.Same(question, Field<Element>(session, "question"));
                // During the delay the right button turns LightCoral, and it returns to
                // LightSteelBlue once the next question arrives.
                WaitFor(() => right.BackColor == System.Drawing.Color.LightCoral);
                WaitFor(() => Field<Element>(session, "question") != question);
                Assert.Equal(System.Drawing.Color.LightSteelBlue, right.BackColor);
                Assert.Equal(0, Field<int>(session, "correct"));
            }
        }

        [Fact]
        public void PreGameChoicesAreKeptInSettings()
        {
            using (GuessTheElementForm form = OpenGame())
            {
                // Disposing the form ends the session before the saved settings are read.
                Start(form, "radioEasy", "radioGuessAcro");
            }

            // The easy choice is saved as difficulty index 0.
            Assert.Equal(0, Settings.Default.DifficultyIndex);
            Assert.True(Settings.Default.GuessAcro);
            // A new PreGameScreen must restore its radio buttons from the saved settings.
            using (PreGameScreen preGame = new PreGameScreen())
            {
                Assert.True(Field<RadioButton>(preGame, "radioEasy").Checked);
                Assert.True(Field<RadioButton>(preGame, "radioGuessAcro").Checked);
            }

            using (GuessTheElementForm form = OpenGame())
            {
                // A second run with the other difficulty and mode shows the settings follow each
                // choice.
                Start(form, "radioHardended", "radioGuessName");
            }

            using (PreGameScreen preGame = new PreGameScreen())
            {
                Assert.True(Field<RadioButton>(preGame, "radioHardended").Checked);
                Assert.True(Field<RadioButton>(preGame, "radioGuessName").Checked);
            }
        }

        [Theory]
        [InlineData("radioGuessName")]
        [InlineData("radioGuessAcro")]
        public void ATypedButtonTextAnswersARoundInEitherMode(string mode)
        {
            // The original reader is saved so the finally block can restore it.
            TextReader original = Console.In;
            TypedInput input = new TypedInput();
            Console.SetIn(input);
            try
            {
                using (GuessTheElementForm form = OpenGame())
                {
                    SessionScreen session = Start(form, "radioModerate", mode);
                    Element question = Field<Element>(session, "question");
                    bool names = mode == "radioGuessName";
                    // The label shows the symbol in name mode and the name in acronym mode, and
                    // the player types the other one.
                    Assert.Equal(names ? question.Symbol : question.Name, Field<Label>(session, "labelQuestion").Text);

                    // Leading spaces and upper case test that the typed answer is trimmed and
                    // compared without regard to case.
                    input.Lines.Add("  " + (names ? question.Name : question.Symbol).ToUpperInvariant());

                    // The typed line is handled later, not during Add, so the test pumps until the
                    // score changes.
                    WaitFor(() => Field<int>(session, "correct") == 1);
                    Assert.NotSame(question, Field<Element>(session, "question"));

                    // Typing a wrong option's button text must count as a wrong answer.
                    input.Lines.Add(ButtonOf(session, false).Text);

                    WaitFor(() => Field<int>(session, "incorrect") == 1);
                }
            }
            finally
            {
                Console.SetIn(original);
                // CompleteAdding makes a ReadLine that is still blocked return null, so no reader
                // stays waiting after the test.
                input.Lines.CompleteAdding();
            }
        }
    }
}
