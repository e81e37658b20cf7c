/*
 * Mask symbols used by ConvertLegacyMask. Symbols in the legacy set are recognized in a stored
 * edit mask, and symbols in the .Net set are written in their place.
 */
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    partial class ProjectFieldAppearance {

        #region Legacy masking symbols

        /// <summary>
        /// Legacy 'C' becomes '&amp;', while .Net 'C' is the output for legacy 'c'. The same letter
        /// therefore means different things in the two sets.
        /// </summary>
        internal const char _Format_AlphaCharacterCase_Upper = 'C';

        internal const char _Format_AlphaCharacterOrSpaceOptional = 'c';

        internal const char _Format_LetterCharacterOptional = 'l';

        internal const char _Format_PlaceholderCharacter = '_';

        internal const char _Format_EscapeNextCharacter = '\\';

        /// <summary>
        /// A '&lt;' directly followed by '&gt;' is dropped as a pair. Any other '&lt;', and every
        /// '&gt;', is copied unchanged.
        /// </summary>
        internal const char _Format_Case_Lower = '<';

        internal const char _Format_Case_Upper = '>';

        internal const char _Format_ExclamationMarkRequired = '!';

        #endregion

        #region .Net masking symbols

        internal const char FormatterSymbol_LetterOptional = '?';

        internal const char FormatterSymbol_AnyCharacterRequired = '&';

        internal const char FormatterSymbol_AnyCharacterOptional = 'C';

        internal const char FormatterSymbol_SpacePlaceholder = ' ';

        #endregion

    }
}
