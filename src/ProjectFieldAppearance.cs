using System;
using System.Text;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Holds data that determines a field appearance. It is fetched from the project. Properties of this 
    /// class cannot be changed.
    /// </summary>
    internal partial class ProjectFieldAppearance : IFieldAppearance {
        
        // Prefetched data.
        private ITDFieldProvider m_fieldProvider;
        /// <summary>
        /// Page and order are stored locally and, unlike the other members, can be set.
        /// </summary>
        private int m_pageNumber;
        private int m_order;
        

        // Cached data.
        private string m_editMask;


        /// <summary>
        /// Used by the setters that must not change server-defined appearance.
        /// </summary>
        private void ThrowNotSupported(string propertyName) {
            throw new NotSupportedException(string.Format(Strings.FieldMetadataReadOnlyError, propertyName));
        }

        /// <summary>
        /// Converts legacy masking to .Net masking format.
        /// </summary>
        /// <param name="legacyMask">The legacy mask to convert.</param>
        /// <returns>Mask in .Net compatible format, if a conversion succeeded</returns>
        private string ConvertLegacyMask(string legacyMask) {
            // Null and empty masks both become an empty string, so callers never receive null.
            if (string.IsNullOrEmpty(legacyMask)) {
                return string.Empty;
            }

            StringBuilder conversion = new StringBuilder();
            for (int i = 0; i < legacyMask.Length; ++i) {
                switch (legacyMask[i]) {
                    // Dropped from the output with no replacement.
                    case _Format_ExclamationMarkRequired:
                        break;
                    case _Format_EscapeNextCharacter:
                        // The escape and the character after it are copied unchanged, so that
                        // character is never translated. A trailing escape is copied alone.
                        conversion.Append(legacyMask[i]);
                        if (i + 1 < legacyMask.Length) {
                            conversion.Append(legacyMask[i + 1]);
                            ++i;
                        }
                        break;
                    case _Format_Case_Lower:
                        if (i + 1 < legacyMask.Length) {
                            // A "<>" pair is dropped completely. A "<" alone is kept, and a ">"
                            // alone reaches the default branch.
                            if (legacyMask[i + 1] == _Format_Case_Upper) {
                                ++i;
                                break;
                            }
                        }
                        conversion.Append(legacyMask[i]);
                        break;
                    case _Format_AlphaCharacterOrSpaceOptional:
                        // Lowercase 'c' maps to 'C', while uppercase 'C' maps to '&'; the letters
                        // swap meaning, so the order of cases matters. For example, "Cc_" becomes
                        // "&C ".
                        conversion.Append(FormatterSymbol_AnyCharacterOptional);
                        break;
                    case _Format_LetterCharacterOptional:
                        conversion.Append(FormatterSymbol_LetterOptional);
                        break;
                    case _Format_AlphaCharacterCase_Upper:
                        conversion.Append(FormatterSymbol_AnyCharacterRequired);
                        break;
                    case _Format_PlaceholderCharacter:
                        conversion.Append(FormatterSymbol_SpacePlaceholder);
                        break;
                    default:
                        conversion.Append(legacyMask[i]);
                        break;
                }
            }
            return conversion.ToString();
        }

        protected ITDFieldProvider FieldProvider {
            get { return m_fieldProvider; }
        }

        /// <summary>
        /// Gets whether a field is active.
        /// </summary>
        protected bool IsActive {
            // Reads the live server property on every call; nothing is cached.
            get { return Property.IsActive; }
        }

        private IFieldProperty Property {
            get { return (IFieldProperty)FieldProvider.Adaptee.Property; }
        }

        /// <summary>
        /// Creates a new appearance based on a supplied <paramref name="fieldProvider"/>.
        /// </summary>
        /// <param name="fieldProvider">The field provider to initialize from.</param>
        public ProjectFieldAppearance(ITDFieldProvider fieldProvider) { 
            m_fieldProvider = fieldProvider;
        }

        /// <summary>
        /// Gets or sets whether a field is visible.
        /// </summary>
        /// <exception cref="NotSupportedException">Read-only field appearance.</exception>
        public virtual bool IsVisible {
            // Visibility follows whether the field is active.
            get { return IsActive; }
            set { ThrowNotSupported("IsVisible"); }
        }

        /// <summary>
        /// Gets or sets field label.
        /// </summary>
        /// <exception cref="NotSupportedException">Read-only field appearance.</exception>
        public virtual string Label { get { return Property.Label; } set { ThrowNotSupported("Label"); } }

        /// <summary>
        /// Gets the field's edit mask, converted from the legacy mask once.
        /// </summary>
        public string EditMask {
            get {
                if (m_editMask == null) {
                    m_editMask = ConvertLegacyMask(Property.EditMask);
                }
                return m_editMask;
            }
        }

        /// <summary>
        /// Gets whether the field's values are summed up.
        /// </summary>
        public bool IsToSum {
            get { return Property.IsToSum; }
        }
        /// <summary>
        /// Gets or sets field page number.
        /// </summary>
        public virtual int PageNumber {
            get { return m_pageNumber; }
            set {
                m_pageNumber = value;
            }
        }
        /// <summary>
        /// Gets or sets field order.
        /// </summary>
        public int Order {
            get { return m_order; }
            set { m_order = value; }
        }
    }
}
