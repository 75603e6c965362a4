// Stand-in for Windows' System.Speech grammar types (not on Mono): only what ElneNex calls.
// A grammar is the list of phrases that SpeechRecognitionEngine accepts.
using System.Collections.Generic;

namespace System.Speech.Recognition
{
    /// <summary>
    /// A set of alternative phrases.
    /// </summary>
    public class Choices
    {
        internal readonly string[] Phrases;

        /// <summary>
        /// Initializes a new instance of <see cref="Choices"/> with the phrases that may be said.
        /// </summary>
        public Choices(params string[] phrases)
        {
            Phrases = phrases;
        }
    }

    /// <summary>
    /// Builds a grammar from a set of choices.
    /// </summary>
    public class GrammarBuilder
    {
        internal readonly Choices Choices;

        /// <summary>
        /// Initializes a new instance of <see cref="GrammarBuilder"/> from a set of choices.
        /// </summary>
        public GrammarBuilder(Choices choices)
        {
            Choices = choices;
        }
    }

    /// <summary>
    /// The phrases a recognition engine listens for.
    /// </summary>
    public class Grammar
    {
        internal readonly IEnumerable<string> Phrases;

        /// <summary>
        /// Initializes a new instance of <see cref="Grammar"/> from a builder.
        /// </summary>
        public Grammar(GrammarBuilder builder)
        {
            Phrases = builder.Choices.Phrases;
        }
    }
}
