using System.Configuration;

namespace ElneNex.Properties
{
    /// <summary>
    /// The user's settings, kept across runs once saved.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Gets the settings of this program.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Gets or sets a value indicating if the guessing game presents acronyms.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool GuessAcro
        {
            get { return (bool)this["GuessAcro"]; }
            set { this["GuessAcro"] = value; }
        }

        /// <summary>
        /// Gets or sets the index of the guessing game's difficulty.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int DifficultyIndex
        {
            get { return (int)this["DifficultyIndex"]; }
            set { this["DifficultyIndex"] = value; }
        }
    }
}
