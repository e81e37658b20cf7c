namespace Dorvevia.TD.Client.Ota.Core.Analysis.StandardReports
{
    /// <summary>
    /// Constants
    /// </summary>
    public static class Constants
    {
        #region Fields

        /// <summary>
        /// Report requirement type.
        /// </summary>
        public const int REPORT_REQUIREMENT_TYPE = 1;

        /// <summary>
        /// Report test type.
        /// </summary>
        public const int REPORT_TEST_TYPE = 2;

        /// <summary>
        /// Report component type.
        /// </summary>
        public const int REPORT_COMPONENT_TYPE = 16;

        /// <summary>
        /// Report component step type.
        /// </summary>
        public const int REPORT_COMPSTEP_TYPE = 17;

        /// <summary>
        /// Report component AA type.
        /// </summary>
        public const int REPORT_COMPONENT_AA_TYPE = 20;

        /// <summary>
        /// Report component folder type.
        /// </summary>
        public const int REPORT_COMPONENT_FOLDER_TYPE = 18;

        /// <summary>
        /// Report business process components type.
        /// </summary>
        public const int REPORT_BP_COMPONENTS_TYPE = 19;



        /// <summary>
        /// Report business process test type.
        /// </summary>
        public const int REPORT_BP_TEST_TYPE = 21;

        /// <summary>
        /// Report design step type.
        /// </summary>
        public const int REPORT_DESSTEP_TYPE = 3;

        /// <summary>
        /// Report test set type.
        /// </summary>
        public const int REPORT_TESTSET_TYPE = 4;

        /// <summary>
        /// Report test in test set type.
        /// </summary>
        public const int REPORT_TSTEST_TYPE = 5;

        /// <summary>
        /// Report run type.
        /// </summary>
        public const int REPORT_RUN_TYPE = 6;

        /// <summary>
        /// Report run step type.
        /// </summary>
        public const int REPORT_STEP_TYPE = 7;

        /// <summary>
        /// Report defect type.
        /// </summary>
        public const int REPORT_DEFECT_TYPE = 8;

        /// <summary>
        /// Report subject type.
        /// </summary>
        public const int REPORT_SUBJECT_TYPE = 9;

        /// <summary>
        /// Report test set folder type.
        /// </summary>
        public const int REPORT_TESTSET_FOLDER_TYPE = 10;

        /// <summary>
        /// Report bug link type.
        /// </summary>
        public const int REPORT_BUG_LINK_TYPE = 11;

        /// <summary>
        /// Report link type.
        /// </summary>
        public const int REPORT_LINK_TYPE = 12;

        /// <summary>
        /// Report requirement coverage type.
        /// </summary>
        public const int REPORT_REQ_COVERAGE_TYPE = 13;

        /// <summary>
        /// Report requirement trace from type.
        /// </summary>
        public const int REPORT_REQ_TRACE_FROM_TYPE = 14;

        /// <summary>
        /// Report requirement trace to type.
        /// </summary>
        public const int REPORT_REQ_TRACE_TO_TYPE = 15;

        #endregion Fields
    }
}
