// Stand-in for Windows' speech recognition and microphone (System.Speech is not on Mono): only
// what ElneNex calls. The default audio device is the process's standard input: each line read
// from Console.In is one utterance, and a line equal to a loaded phrase (ignoring case) is
// recognized.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.Speech.Recognition
{
    /// <summary>
    /// Whether recognition stops after one recognized phrase or goes on until disposed.
    /// </summary>
    public enum RecognizeMode
    {
        Single,
        Multiple
    }

    /// <summary>
    /// One recognized word.
    /// </summary>
    public class RecognizedWordUnit
    {
        /// <summary>
        /// Gets the text of the word.
        /// </summary>
        public string Text { get; private set; }

        internal RecognizedWordUnit(string text)
        {
            Text = text;
        }
    }

    /// <summary>
    /// A recognized phrase.
    /// </summary>
    public class RecognitionResult
    {
        /// <summary>
        /// Gets the words of the recognized phrase.
        /// </summary>
        public ReadOnlyCollection<RecognizedWordUnit> Words { get; private set; }

        internal RecognitionResult(string phrase)
        {
            Words = phrase.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(word => new RecognizedWordUnit(word)).ToList().AsReadOnly();
        }
    }

    /// <summary>
    /// Provides the result of <see cref="SpeechRecognitionEngine.SpeechRecognized"/>.
    /// </summary>
    public class SpeechRecognizedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the recognized phrase.
        /// </summary>
        public RecognitionResult Result { get; private set; }

        internal SpeechRecognizedEventArgs(RecognitionResult result)
        {
            Result = result;
        }
    }

    /// <summary>
    /// Recognizes the phrases of its loaded grammars in the lines of standard input.
    /// </summary>
    public class SpeechRecognitionEngine : IDisposable
    {
        /// <summary>
        /// The engines that are listening; one thread reads standard input for all of them, so no
        /// line is taken by an engine that no longer listens.
        /// </summary>
        private static readonly List<SpeechRecognitionEngine> listening = new List<SpeechRecognitionEngine>();
        private static Thread inputThread;

        private readonly List<Grammar> grammars = new List<Grammar>();
        private SynchronizationContext context;
        private RecognizeMode mode;

        /// <summary>
        /// Occurs when a line of input matches a phrase of a loaded grammar. It is raised on the
        /// synchronization context that was current at <see cref="RecognizeAsync"/>.
        /// </summary>
        public event EventHandler<SpeechRecognizedEventArgs> SpeechRecognized;

        /// <summary>
        /// Uses the default audio device, which here is the process's standard input.
        /// </summary>
        public void SetInputToDefaultAudioDevice()
        {
        }

        /// <summary>
        /// Adds the phrases of a grammar to those recognized.
        /// </summary>
        public void LoadGrammar(Grammar grammar)
        {
            grammars.Add(grammar);
        }

        /// <summary>
        /// Starts listening without blocking.
        /// </summary>
        public void RecognizeAsync(RecognizeMode mode)
        {
            this.mode = mode;
            context = SynchronizationContext.Current ?? new SynchronizationContext();
            lock (listening)
            {
                listening.Add(this);
                if (inputThread == null)
                {
                    inputThread = new Thread(ReadInput) { IsBackground = true, Name = "Speech input" };
                    inputThread.Start();
                }
            }
        }

        private static void ReadInput()
        {
            while (true)
            {
                TextReader input = Console.In;
                string line = input.ReadLine();
                SpeechRecognitionEngine[] engines;
                lock (listening)
                {
                    if (line == null)
                    {
                        // Input ended; a reader set since then with Console.SetIn is read on.
                        if (input != Console.In) continue;
                        inputThread = null;
                        return;
                    }
                    engines = listening.ToArray();
                }

                foreach (SpeechRecognitionEngine engine in engines)
                {
                    engine.Hear(line.Trim());
                }
            }
        }

        private void Hear(string line)
        {
            string phrase = grammars.SelectMany(grammar => grammar.Phrases)
                .FirstOrDefault(each => string.Equals(each, line, StringComparison.OrdinalIgnoreCase));
            if (phrase == null) return;

            if (mode == RecognizeMode.Single)
            {
                lock (listening) listening.Remove(this);
            }
            context.Post(state => SpeechRecognized?.Invoke(this, new SpeechRecognizedEventArgs(new RecognitionResult(phrase))), null);
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Dispose()
        {
            lock (listening) listening.Remove(this);
        }
    }
}
