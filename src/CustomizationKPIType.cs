/*
 * Wraps a legacy KPI type object for the customization API. CustomizationKPIType passes name,
 * description, threshold and flag properties straight through to the legacy object. On
 * construction it builds a breakdown-types wrapper and two measurement-info objects over that same
 * legacy object. The abstract CustomizationKPITypeMeasurementInfo gives the numerator and
 * denominator one shared shape. Each subclass maps the same seven properties onto the legacy
 * object's Numerator- or Denominator-prefixed properties, so every write lands on the legacy
 * object at once and nothing is cached.
 */
using System;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Api.Customization;
using Dorvevia.TD.Client.Library;


namespace Dorvevia.TD.Client.Ota.Core
{
    /// <summary>
    /// Base for the numerator and denominator views of one KPI type: subclasses decide which legacy
    /// properties the seven abstract properties read and write, while Assign and EntityTableName
    /// are shared by both.
    /// </summary>
    public abstract class CustomizationKPITypeMeasurementInfo : ICustomizationKPITypeMeasurementInfo
    {
        /// <summary>
        /// legacy KPI Type
        /// </summary>
        protected Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType m_legacyKPIType;

        /// <summary>
        /// FunctionName
        /// </summary>
        public abstract string FunctionName
        {
            // Each abstract property declares both accessors, so every subclass must supply a
            // getter and a setter; Assign depends on the setters to copy values in.
            set;
            get;
        }

        /// <summary>
        /// Function sum field
        /// </summary>
        public abstract string FunctionSumField
        {
            set;
            get;
        }

        /// <summary>
        /// Filter
        /// </summary>
        public abstract string Filter
        {
            set;
            get;
        }

        /// <summary>
        /// Transition field.
        /// </summary>
        public abstract string TransitionField
        {
            set;
            get;
        }

        /// <summary>
        /// Transition from field values.
        /// </summary>
        public abstract string TransitionFieldFromValues
        {
            set;
            get;
        }

        /// <summary>
        /// Transition to values.
        /// </summary>
        public abstract string TransitionFieldToValues
        {
            set;
            get;
        }

        /// <summary>
        /// Transition period.
        /// </summary>
        public abstract string TransitionPeriod
        {
            set;
            get;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="legacyKPIType"></param>
        public CustomizationKPITypeMeasurementInfo(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType legacyKPIType)
        {
            // The legacy reference is stored, not copied, so the two views built by
            // CustomizationKPIType share the very instance that the KPI type wraps and all three
            // read and write one state.
            m_legacyKPIType = legacyKPIType;
        }

        /// <summary>
        /// Assign
        /// </summary>
        /// <param name="measurementInfo"></param>
        public void Assign(ICustomizationKPITypeMeasurementInfo measurementInfo)
        {
            // Copies the seven measurement values from another measurement info by calling each
            // setter in turn, so each value goes to whichever legacy property this subclass maps
            // it to; copying a numerator into a denominator view works the same way. A null
            // argument throws NullReferenceException before anything is written.
            FunctionName = measurementInfo.FunctionName;
            FunctionSumField = measurementInfo.FunctionSumField;
            TransitionField = measurementInfo.TransitionField;
            TransitionFieldFromValues = measurementInfo.TransitionFieldFromValues;
            TransitionFieldToValues = measurementInfo.TransitionFieldToValues;
            TransitionPeriod = measurementInfo.TransitionPeriod;
            Filter = measurementInfo.Filter;
        }

        /// <summary>
        /// Entity table name.
        /// </summary>
        public string EntityTableName
        {
            get
            {
                // Reads the legacy EntityType, the same value the owning CustomizationKPIType
                // returns from its own EntityTableName.
                return m_legacyKPIType.EntityType;
            }
        }
    }

    /// <summary>
    /// KPI type.
    /// </summary>
    public class CustomizationKPIType : DisposableObject, ICustomizationKPIType
    {
        #region Members

        /// <summary>
        /// Legacy KPI Type.
        /// </summary>
        private Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType m_legacyKPIType = null;

        /// <summary>
        /// Breakdown Types
        /// </summary>
        private ICustomizationBreakdownTypes m_breakdownTypes;

        /// <summary>
        /// Numerator Measurement Info stub
        /// </summary>
        private MeasurementInfoNumeratorStub m_numeratorStub;

        /// <summary>
        /// Denominator Measurement Info stub
        /// </summary>
        private MeasurementInfoDenominatorStub m_denominatorStub;

        /// <summary>
        /// Dispose
        /// </summary>
        private bool m_disposed = false;

        #endregion

        #region Ctor

        /// <summary>
        /// CustomizationKPIType.
        /// </summary>
        /// <param name="legacyKPIType">LegacyKPIType value.</param>
        public CustomizationKPIType(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType legacyKPIType)
        {
            // The legacy object must be non-null: the next line reads its BreakdownTypes, which
            // would throw NullReferenceException.
            m_legacyKPIType = legacyKPIType;
            m_breakdownTypes = new CustomizationBreakdownTypes(m_legacyKPIType.BreakdownTypes);
            // Both views are built once here, so NumeratorMeasurementInfo and
            // DenominatorMeasurementInfo return these same two objects for the life of this
            // wrapper.
            m_numeratorStub = new MeasurementInfoNumeratorStub(m_legacyKPIType);
            m_denominatorStub = new MeasurementInfoDenominatorStub(m_legacyKPIType);
        }

        #endregion

        #region ICustomizationKPIType Members

        /// <summary>
        /// Name.
        /// </summary>
        public string Name
        {
            get
            {
                return LegacyKPIType.Name;
            }
            set
            {
                // A COM failure from the legacy setter is replaced by the exception that
                // EntityUtilities.TranslateLegacyException builds from it; no other setter in this
                // class wraps COM failures this way.
                try
                {
                    LegacyKPIType.Name = value;
                }
                catch (System.Runtime.InteropServices.COMException comException)
                {
                    throw EntityUtilities.TranslateLegacyException(comException, true);
                }
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            get
            {
                return LegacyKPIType.Description;
            }
            set
            {
                LegacyKPIType.Description = value;
            }
        }

        /// <summary>
        /// Entity table name.
        /// </summary>
        public string EntityTableName
        {
            get
            {
                return LegacyKPIType.EntityType;
            }
        }
        /// <summary>
        /// KPIBetterWhenHigher
        /// </summary>
        public bool KPIBetterWhenHigher
        {
            get
            {
                return LegacyKPIType.KPIBetterWhenHigher;
            }
            set
            {
                LegacyKPIType.KPIBetterWhenHigher = value;
            }
        }

        /// <summary>
        /// Threshold target value.
        /// </summary>
        public double DefaultThresholdTargetValue
        {
            get
            {
                return LegacyKPIType.DefaultTargetValue;
            }
            set
            {
                // The double is cast to int, which truncates toward zero: setting 7.9 passes 7 to
                // the legacy object, and setting -2.5 passes -2.
                LegacyKPIType.DefaultTargetValue = (int)value;
            }
        }

        /// <summary>
        /// Threshold tolerance.
        /// </summary>
        public double DefaultThresholdTolerance
        {
            get
            {
                return LegacyKPIType.DefaultTolerance;
            }
            set
            {
                // Truncated to int the same way as the target value, so a tolerance of 0.5 reaches
                // the legacy object as 0.
                LegacyKPIType.DefaultTolerance = (int)value;
            }
        }

        /// <summary>
        /// Measurement type.
        /// </summary>
        public string MeasurementType
        {
            get
            {
                return LegacyKPIType.MeasurementType;
            }
        }

        /// <summary>
        /// Is referenced.
        /// </summary>
        public bool IsReferenced
        {
            get
            {
                return LegacyKPIType.IsReferenced;
            }
        }

        /// <summary>
        /// Is linked.
        /// </summary>
        public bool IsLinked
        {
            get
            {
                // IsLinked reports the legacy object's IsTemplate flag.
                return LegacyKPIType.IsTemplate;
            }
        }

        /// <summary>
        /// ID.
        /// </summary>
        public int ID
        {
            get
            {
                // CustomizationKPITypes.GetKPIType matches on this legacy ID.
                return LegacyKPIType.ID;
            }
        }

        /// <summary>
        /// Numerator measurement Info
        /// </summary>
        public ICustomizationKPITypeMeasurementInfo NumeratorMeasurementInfo
        {
            // Returns the object created in the constructor rather than a new one, so writes
            // through it change the wrapped legacy KPI type directly.
            get { return m_numeratorStub; }
        }

        /// <summary>
        /// Denominator measurement Info
        /// </summary>
        public ICustomizationKPITypeMeasurementInfo DenominatorMeasurementInfo
        {
            get { return m_denominatorStub; }
        }

        /// <summary>
        /// brekdown types
        /// </summary>
        public ICustomizationBreakdownTypes BreakdownTypes
        {
            get { return m_breakdownTypes; }
        }

        /// <summary>
        /// OTA assign
        /// </summary>
        /// <param name="kpiType"></param>
        public void Assign(ICustomizationKPIType kpiType)
        {
            // Copies threshold values, description, the higher-is-better flag, both measurement
            // infos and the breakdown types from another KPI type; Name, ID, entity type and
            // measurement type are not copied. The thresholds go through the int-truncating
            // setters, so a source tolerance of 2.7 arrives as 2.
            DefaultThresholdTolerance = kpiType.DefaultThresholdTolerance;
            DefaultThresholdTargetValue = kpiType.DefaultThresholdTargetValue;
            Description = kpiType.Description;
            KPIBetterWhenHigher = kpiType.KPIBetterWhenHigher;
            // Each measurement info is copied into the view for the same side, denominator first
            // and then numerator, and both views write into this instance's legacy object.
            DenominatorMeasurementInfo.Assign(kpiType.DenominatorMeasurementInfo);
            NumeratorMeasurementInfo.Assign(kpiType.NumeratorMeasurementInfo);
            BreakdownTypes.Assign(kpiType.BreakdownTypes);
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Legacy KPI Type.
        /// </summary>
        internal Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType LegacyKPIType
        {
            get
            {
                // After Dispose this returns null, so every accessor that goes through it then
                // throws NullReferenceException.
                return m_legacyKPIType;
            }
        }

        #endregion

        #region DisposableObject Members

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag lets the COM release happen at most once, and a second Dispose skips
            // straight to the base call. A call with disposing false marks the object disposed
            // without releasing the reference.
            if (!m_disposed)
            {
                if (disposing)
                {
                    if (null != m_legacyKPIType)
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(m_legacyKPIType);
                        m_legacyKPIType = null;
                    }
                }
                m_disposed = true;
            }
            // The base Dispose runs on every call, repeated ones included.
            base.Dispose(disposing);
        }

        #endregion
    }

    /// <summary>
    /// numerator measurement info
    /// </summary>
    public class MeasurementInfoNumeratorStub : CustomizationKPITypeMeasurementInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="legacyKPIType"></param>
        public MeasurementInfoNumeratorStub(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType legacyKPIType)
            : base(legacyKPIType)
        {

        }

        /// <summary>
        /// FunctionName
        /// </summary>
        public override string FunctionName
        {
            get
            {
                // Numerator view: each property reads and writes the legacy Numerator-prefixed
                // property of the same name with no caching, so reads always reflect the legacy
                // object.
                return m_legacyKPIType.NumeratorFunctionName;
            }
            set
            {
                m_legacyKPIType.NumeratorFunctionName = value;
            }
        }

        /// <summary>
        /// Function sum field
        /// </summary>
        public override string FunctionSumField
        {
            get
            {
                return m_legacyKPIType.NumeratorFunctionSumField;
            }
            set
            {
                m_legacyKPIType.NumeratorFunctionSumField = value;
            }
        }

        /// <summary>
        /// Filter
        /// </summary>
        public override string Filter
        {
            get
            {
                return m_legacyKPIType.NumeratorFilter;
            }
            set
            {
                m_legacyKPIType.NumeratorFilter = value;
            }
        }

        /// <summary>
        /// Transition field.
        /// </summary>
        public override string TransitionField
        {
            get
            {
                return m_legacyKPIType.NumeratorTransitionField;
            }
            set
            {
                m_legacyKPIType.NumeratorTransitionField = value;
            }
        }

        /// <summary>
        /// Transition from field values.
        /// </summary>
        public override string TransitionFieldFromValues
        {
            get
            {
                return m_legacyKPIType.NumeratorTransitionFieldFromValues;
            }
            set
            {
                m_legacyKPIType.NumeratorTransitionFieldFromValues = value;
            }
        }

        /// <summary>
        /// Transition to values.
        /// </summary>
        public override string TransitionFieldToValues
        {
            get
            {
                return m_legacyKPIType.NumeratorTransitionFieldToValues;
            }
            set
            {
                m_legacyKPIType.NumeratorTransitionFieldToValues = value;
            }
        }

        /// <summary>
        /// Transition period.
        /// </summary>
        public override string TransitionPeriod
        {
            get
            {
                return m_legacyKPIType.NumeratorTransitionPeriod;
            }
            set
            {
                m_legacyKPIType.NumeratorTransitionPeriod = value;
            }
        }
    }

    /// <summary>
    /// denominator measurement info
    /// </summary>
    public class MeasurementInfoDenominatorStub : CustomizationKPITypeMeasurementInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="legacyKPIType"></param>
        public MeasurementInfoDenominatorStub(Dorvevia.TD.Client.Ota.QC9.ICustomizationKPIType legacyKPIType)
            : base(legacyKPIType)
        {

        }

        /// <summary>
        /// FunctionName
        /// </summary>
        public override string FunctionName
        {
            get
            {
                // Denominator view: same mapping as the numerator class but onto the legacy
                // Denominator-prefixed properties; the different accessor order below changes
                // nothing.
                return m_legacyKPIType.DenominatorFunctionName;
            }
            set
            {
                m_legacyKPIType.DenominatorFunctionName = value;
            }
        }

        /// <summary>
        /// Function sum field
        /// </summary>
        public override string FunctionSumField
        {
            get
            {
                return m_legacyKPIType.DenominatorFunctionSumField;
            }
            set
            {
                m_legacyKPIType.DenominatorFunctionSumField = value;
            }
        }

        /// <summary>
        /// Filter
        /// </summary>
        public override string Filter
        {
            set { m_legacyKPIType.DenominatorFilter = value; }
            get { return m_legacyKPIType.DenominatorFilter; }
        }

        /// <summary>
        /// Transition field.
        /// </summary>
        public override string TransitionField
        {
            set { m_legacyKPIType.DenominatorTransitionField = value; }
            get { return m_legacyKPIType.DenominatorTransitionField; }
        }

        /// <summary>
        /// Transition from field values.
        /// </summary>
        public override string TransitionFieldFromValues
        {
            set { m_legacyKPIType.DenominatorTransitionFieldFromValues = value; }
            get { return m_legacyKPIType.DenominatorTransitionFieldFromValues; }
        }

        /// <summary>
        /// Transition to values.
        /// </summary>
        public override string TransitionFieldToValues
        {
            set { m_legacyKPIType.DenominatorTransitionFieldToValues = value; }
            get { return m_legacyKPIType.DenominatorTransitionFieldToValues; }
        }

        /// <summary>
        /// Transition period.
        /// </summary>
        public override string TransitionPeriod
        {
            set { m_legacyKPIType.DenominatorTransitionPeriod = value; }
            // Like the other transition values, the period passes through as a string with no
            // parsing or check here.
            get { return m_legacyKPIType.DenominatorTransitionPeriod; }
        }
    }
}
