using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The appearance of a field for one entity: its label, visibility and page start as the
    /// project's and may be set; each real change calls back.
    /// </summary>
    internal class FieldAppearance: ProjectFieldAppearance {
        private FieldAppearanceChanged m_changed;
        private string m_label;
        private bool m_isVisible;
        private int m_pageNumber;

        public FieldAppearance(ITDFieldProvider fieldProvider, FieldAppearanceChanged changed) : base(fieldProvider) {
            m_changed = changed;
            m_label = base.Label;
            m_isVisible = base.IsVisible;
            m_pageNumber = base.PageNumber;
        }

        public override string Label {
            get { return m_label; }
            set { if (m_label != value) { m_label = value; m_changed(); } }
        }

        public override bool IsVisible {
            get { return m_isVisible; }
            set { if (m_isVisible != value) { m_isVisible = value; m_changed(); } }
        }

        public override int PageNumber {
            get { return m_pageNumber; }
            set { if (m_pageNumber != value) { m_pageNumber = value; m_changed(); } }
        }
    }
}
