using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

using IBaseFactory = Dorvevia.TD.Client.Ota.Api.IBaseFactory;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// The configuration of a list over a factory's legacy filter; it is its own filter.
    /// </summary>
    internal class ListConfiguration: IListConfiguration, IFilter, ITDFilterProvider {
        private IBaseFactory m_factory;
        private ITDFilter m_adaptee;
        private bool m_isEmpty;

        public ListConfiguration(IBaseFactory factory, ITDFilter filter) : this(factory, filter, false) {
        }

        /// <param name="isEmpty"><see langword="true"/> for a list that holds no entity.</param>
        public ListConfiguration(IBaseFactory factory, ITDFilter filter, bool isEmpty) {
            m_factory = factory;
            m_adaptee = filter;
            m_isEmpty = isEmpty;
        }

        public IBaseFactory Factory {
            get { return m_factory; }
        }

        public IFilter Filter {
            get { return this; }
        }

        public bool IsEmpty {
            get { return m_isEmpty; }
        }

        public ITDFilter Adaptee {
            get { return m_adaptee; }
        }
    }
}
