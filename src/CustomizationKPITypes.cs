/*
 * Keeps a lazily built, cached list of CustomizationKPIType wrappers over the legacy KPI types
 * collection that Customization supplies. The legacy collection and the wrapper list are both
 * fetched on first use. Add and remove go to the legacy collection first and update the cache only
 * if it already exists. When the customization raises CustomizationRefreshed, the cached wrappers
 * are disposed and both references dropped, so the next read rebuilds them from fresh legacy data.
 * Dispose unhooks that event and releases everything it holds.
 */
using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Api.Customization;
using Dorvevia.TD.Client.Library;


namespace Dorvevia.TD.Client.Ota.Core
{
    public class CustomizationKPITypes : DisposableObject, ICustomizationKPITypes
    {
        #region Members

        /// <summary>
        /// Customization.
        /// </summary>
        private Customization m_customization = null;

        /// <summary>
        /// Legacy KPI types.
        /// </summary>
        private Dorvevia.TD.Client.Ota.QC9.ICustomizationKPITypes m_legacyKPITypes = null;

        /// <summary>
        /// Backing list.
        /// </summary>
        private IList<ICustomizationKPIType> m_KPITypes = null;

        /// <summary>
        /// Dispose
        /// </summary>
        private bool m_disposed = false;

        #endregion

        #region Ctor

        /// <summary>
        /// CustomizationKPITypes
        /// </summary>
        /// <param name="legacyKPITypes">LegacyKPITypes value.</param>
        /// <param name="customization">Customization.</param>
        public CustomizationKPITypes(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPITypes legacyKPITypes, Customization customization)
        {
            m_legacyKPITypes = legacyKPITypes;
            m_customization = customization;
            // Subscribes to refresh notifications for the life of this object, and Dispose removes
            // the handler; a null customization throws NullReferenceException here.
            m_customization.CustomizationRefreshed +=new EventHandler<CustomizationRefreshEventArgs>(CustomizationRefreshedEvent);
        }

        #endregion

        #region ICustomizationKPITypes Members

        /// <summary>
        /// KPITypes.
        /// </summary>
        public IList<ICustomizationKPIType> KPITypes
        {
            get
            {
                if (null == m_KPITypes)
                {
                    // Built once from the legacy collection, one CustomizationKPIType per legacy
                    // item, and reused until a refresh or Dispose sets the field back to null.
                    m_KPITypes = EntityUtilities.Legacy.ConvertLegacyListToList<Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType, ICustomizationKPIType>(LegacyKPITypes.KPITypes, delegate(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType KPIType)
                    {
                        return new CustomizationKPIType(KPIType);
                    });
                }

                // Each call wraps the cached list in a new BaseList and returns its AsReadOnly
                // result.
                return new BaseList<ICustomizationKPIType>(m_KPITypes).AsReadOnly();
            }
        }

        /// <summary>
        /// Get KPI type by id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>KPI Type.</returns>
        public ICustomizationKPIType GetKPIType(int id)
        {
            // Linear search through KPITypes, which builds the cache if needed; the first match
            // wins, and null is returned when no ID matches, as with an empty collection.
            foreach (ICustomizationKPIType KPIType in KPITypes)
            {
                if (KPIType.ID == id)
                {
                    return KPIType;
                }
            }

            return null;
        }

        /// <summary>
        /// Add KPI types.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="measurementType">Measurement type.</param>
        /// <param name="entityType">Entity type.</param>
        public ICustomizationKPIType AddKPIType(string name, string measurementType, string entityType)
        {
            Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType legacyKPIType = null;
            try
            {
                // A COM failure while creating the legacy KPI type is replaced by the exception
                // EntityUtilities.TranslateLegacyException builds, so nothing reaches the cache on
                // failure.
                legacyKPIType = (Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType)LegacyKPITypes.AddKPIType(name, measurementType, entityType);
            }
            catch (System.Runtime.InteropServices.COMException comException)
            {
                throw EntityUtilities.TranslateLegacyException(comException, true);
            }

            ICustomizationKPIType retVal = new CustomizationKPIType(legacyKPIType);
            // If the cache has not been built yet, the new type is not added here; the next
            // KPITypes read builds the list from the legacy collection instead.
            if (null != m_KPITypes)
            {
                m_KPITypes.Add(retVal);
            }

            return retVal;
        }

        /// <summary>
        /// Remove KPI Type.
        /// </summary>
        /// <param name="kpiType">KPI Type.</param>
        public void RemoveKPIType(ICustomizationKPIType kpiType)
        {
            // The legacy collection removes by name, and the cache removal then uses the list's
            // own equality test, so an object not in the cache leaves it unchanged. A null
            // argument throws NullReferenceException before either step.
            LegacyKPITypes.RemoveKPIType(kpiType.Name);
            if (null != m_KPITypes)
            {
                m_KPITypes.Remove(kpiType);
            }
        }

        #endregion
        /// <summary>
        /// flag the list for refresh
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void CustomizationRefreshedEvent(object sender, CustomizationRefreshEventArgs args)
        {
            // The old wrappers are disposed and the legacy collection released. Both are fetched
            // again on next use.
            if (null != m_KPITypes)
            {
                foreach (ICustomizationKPIType kpiType in m_KPITypes)
                {
                    Dorvevia.TD.Client.Library.Utilities.Dispose(kpiType);
                }
            }
            if (null != m_legacyKPITypes)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_legacyKPITypes);
            }
            m_legacyKPITypes = null;
            m_KPITypes = null;
        }

        /// <summary>
        /// Legacy KPI types.
        /// </summary>
        private Dorvevia.TD.Client.Ota.QC9.ICustomizationKPITypes LegacyKPITypes
        {
            get
            {
                if (null == m_legacyKPITypes)
                {
                    // Fetched again from the customization whenever the field is null, which
                    // happens on first use and after each refresh.
                    m_legacyKPITypes = m_customization.LegacyKPITypes;
                }
                return m_legacyKPITypes;
            }
        }

        #region DisposableObject Members
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    // A new delegate for the same method and target compares equal to the one
                    // added in the constructor, so this removes that subscription.
                    m_customization.CustomizationRefreshed -= new EventHandler<CustomizationRefreshEventArgs>(CustomizationRefreshedEvent);
                    if (null != m_KPITypes)
                    {
                        foreach (ICustomizationKPIType kpiType in m_KPITypes)
                        {
                            Dorvevia.TD.Client.Library.Utilities.Dispose(kpiType);
                        }
                        m_KPITypes.Clear();
                        m_KPITypes = null;
                    }
                    if (null != m_legacyKPITypes)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_legacyKPITypes);
                        m_legacyKPITypes = null;
                    }
                }
                m_disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
