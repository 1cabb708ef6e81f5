/*
 * Holds four fixed, ordered lists of option-name strings for picture, color space, color
 * temperature and hotspot channel modes.
 */
namespace UC.Core.Sytazo.XBoard
{
    internal class XBoardConstants
    {
        /// <summary>
        /// Nine names, "NORMAL" at index 0 through "SPORTS" at 8; readonly only stops reassigning
        /// the field, not writing its elements.
        /// </summary>
        public static readonly string[] PictureModes =
        [
            "NORMAL",
            "DYNAMIC",
            "VIVID",
            "SOFT",
            "USER",
            "RETAIL",
            "MOVIE",
            "READING",
            "SPORTS"
        ];

        /// <summary>
        /// Thirteen names: "COLOR_SPACE_OPTION_MAX" is index 11 and "NONE" follows at 12.
        /// </summary>
        public static readonly string[] ColorSpaceModes =
        [
            "COLOR_SPACE_OPTION_OFF",
            "COLOR_SPACE_OPTION_AUTO",
            "COLOR_SPACE_OPTION_RGB",
            "COLOR_SPACE_OPTION_BT601",
            "COLOR_SPACE_OPTION_BT709",
            "COLOR_SPACE_OPTION_HDR_BT2020",
            "COLOR_SPACE_OPTION_SRGB",
            "COLOR_SPACE_OPTION_ADOBE_RGB",
            "COLOR_SPACE_OPTION_DISPLAY_P3",
            "COLOR_SPACE_OPTION_DCI_P3",
            "COLOR_SPACE_OPTION_STANDARD",
            "COLOR_SPACE_OPTION_MAX",
            "NONE"
        ];

        /// <summary>
        /// "USER" also appears in PictureModes, so the string alone doesn't identify its list.
        /// </summary>
        public static readonly string[] ColorTempModes =
        [
            "COOL",
            "NATURE",
            "WARM",
            "USER"
        ];

        public static readonly string[] HotspotChannelModes =
        [
            "FIX_CHANNEL",
            "AUTO_SELECT_ON_ENABLE",
            "AUTO_SELECT_WHEN_BUSY",
            "AUTO_SELECT_REALTIME"
        ];
    }
}
