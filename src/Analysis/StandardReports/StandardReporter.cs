using System;
using System.Collections.Generic;

using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Api.Analysis;
using Dorvevia.TD.Client.Ota.Api.Analysis.StandardReports;

#pragma warning disable 67

namespace Dorvevia.TD.Client.Ota.Core.Analysis.StandardReports
{
    /// <summary>
    /// StandardReporter
    /// </summary>
    internal partial class StandardReporter : IStandardReporter
    {
        /// <summary>
        /// Legacy reporter.
        /// </summary>
        private Dorvevia.TD.Client.OTAReport.QC9.IReporter m_legacyReporter = null;
        
        /// <summary>
        /// The delegate to be invoked when a long running analysis operation progresses.
        /// </summary>
        private EventHandler<AnalysisProgressEventArgs> m_progress = null;

        /// <summary>
        /// Client template file name.
        /// </summary>
        private string m_clientTemplateFileName = string.Empty;

        /// <summary>
        /// Dispose
        /// </summary>
        private bool m_disposed = false;
        #region IAnalysisProgressProvider Members

        /// <summary>
        /// Handling legacy progress event.
        /// </summary>
        /// <param name="level">Level.</param>
        /// <param name="current">Current.</param>
        /// <param name="total">Total.</param>
        private void OnLegacyReporterProgress(int level, int current, int total)
        {
            // Forwards legacy progress only when a handler is attached. Otherwise it is ignored.
            if (null != m_progress)
            {
                m_progress(this, new AnalysisProgressEventArgs(level, current, total));
            }
        }

        /// <summary>
        /// Get fields.
        /// </summary>
        /// <param name="fields">Fields.</param>
        /// <returns>Result.</returns>
        private string[] GetFields(ICollection<IFieldMetadata> fields)
        {
            // Keeps the collection's enumeration order. For example, two fields A and B give the
            // array ["A", "B"].
            string[] retVal = new string[fields.Count];
            int index = 0;
            foreach (IFieldMetadata fieldMetadata in fields)
            {
                retVal[index++] = fieldMetadata.Name;
            }
            return retVal;
        }

        /// <summary>
        /// Add sub report.
        /// </summary>
        /// <param name="reportConfig">Report Config.</param>
        /// <param name="standardReportConfig">Standard report config.</param>
        private void AddSubReport(OTAReport.QC9.ReportConfig reportConfig, IStandardReportConfig standardReportConfig)
        {
            // Recursive: each nested config gets its own sub-report of its own type under its
            // parent, so the legacy tree mirrors the config tree to any depth.
            SetStandardFields(reportConfig, standardReportConfig);

            foreach (IStandardReportConfig subReportConfig in standardReportConfig.SubReports)
            {
                OTAReport.QC9.ReportConfig subReport = reportConfig.AddSubReport(subReportConfig.Type);
                AddSubReport(subReport, subReportConfig);
            }
        }

        /// <summary>
        /// Requirement fields.
        /// </summary>
        /// <param name="subReportConfig">SubReport Config.</param>
        /// <param name="requirementStandardReportConfig">Requirement StandardReportConfig.</param>
        private void SetRequirementFields(OTAReport.QC9.ReportConfig subReportConfig, IRequirementStandardReportConfig requirementStandardReportConfig)
        {
            // The legacy property takes an int flag: true becomes 1, false becomes 0.
            subReportConfig.HierarchicalTop = requirementStandardReportConfig.HierarchicalTop ? 1 : 0;
            subReportConfig[OTAReport.QC9.ReportAttribute.Coverage] = requirementStandardReportConfig.FullCoverage;
            subReportConfig[OTAReport.QC9.ReportAttribute.OrderBy] = requirementStandardReportConfig.ParentChildOrder;
            subReportConfig[OTAReport.QC9.ReportAttribute.Paragraph] = requirementStandardReportConfig.ParagraphNumber;
            subReportConfig[OTAReport.QC9.ReportAttribute.RichText] = requirementStandardReportConfig.RichText;
        }

        /// <summary>
        /// Run fields.
        /// </summary>
        /// <param name="subReportConfig">SubReport Config.</param>
        /// <param name="runStandardReportConfig">Run StandardReportConfig.</param>
        private void SetRunFields(OTAReport.QC9.ReportConfig subReportConfig, IRunStandardReportConfig runStandardReportConfig)
        {
            subReportConfig[OTAReport.QC9.ReportAttribute.OnlySteps] = runStandardReportConfig.OnlyStepsForFailed;
            subReportConfig[OTAReport.QC9.ReportAttribute.ShowTestSet] = runStandardReportConfig.ShowTestSetName;
        }

        /// <summary>
        /// Set standard fields.
        /// </summary>
        /// <param name="subReportConfig">SubReport Config.</param>
        /// <param name="standardReportConfig">Standard report config.</param>
        private void SetStandardFields(OTAReport.QC9.ReportConfig subReportConfig, IStandardReportConfig standardReportConfig)
        {
            subReportConfig.Attachment = standardReportConfig.Attachments;
            subReportConfig.Description = standardReportConfig.ListConfiguration.ToString();
            subReportConfig.Fields = GetFields(standardReportConfig.Fields);
            subReportConfig.Filter = EntityUtilities.GetFilterText(standardReportConfig.ListConfiguration);
            subReportConfig.GridView = standardReportConfig.GridView;
            subReportConfig.History = standardReportConfig.History;
            // These are two separate checks, not else-if, so a config that implements both
            // interfaces gets both sets of fields.
            if (standardReportConfig is IRequirementStandardReportConfig)
            {
                SetRequirementFields(subReportConfig, (IRequirementStandardReportConfig)standardReportConfig);
            }
            if (standardReportConfig is IRunStandardReportConfig)
            {
                SetRunFields(subReportConfig, (IRunStandardReportConfig)standardReportConfig);
            }
        }

        #endregion

        #region IStandardReporter Members

        /// <summary>
        /// Generation a standard report.
        /// </summary>
        /// <param name="template">Template name. If this is null, the system will try to find a standard client template.</param>
        /// <param name="reportConfig">Report configuration.</param>
        /// <returns>Returns the standard report result.</returns>
        public IStandardReportResult Generate(int beginIndex, int endIndex, string template, IStandardReportConfig reportConfig)
        {
            // The legacy config is shared across calls, so it is cleared first. Otherwise
            // sub-reports from an earlier report would remain.
            m_legacyReporter.ReportConfig.ClearConfig();
            m_legacyReporter.ReportConfig.Type = reportConfig.Type;
            
            AddSubReport(m_legacyReporter.ReportConfig, reportConfig);

            m_legacyReporter.Object = reportConfig.ReadableObject;
            m_legacyReporter.Debug = true;
            m_legacyReporter.Template = template;

            // Index bounds go to the legacy generator as given. The count it returns and the file
            // it writes make up the result.
            int count = m_legacyReporter.Generate(beginIndex,endIndex);

            return new StandardReportResult(count, m_legacyReporter.File);
        }

        /// <summary>
        /// The progress event.
        /// </summary>
        public event EventHandler<AnalysisProgressEventArgs> Progress
        {
            add
            {
                m_progress += value;
            }
            remove
            {
                m_progress -= value;
            }
        }

        /// <summary>
        /// Client template file name.
        /// </summary>
        public string ClientTemplateFileName
        {
            get
            {
                // The legacy template is read only while the cached name is still empty. A
                // non-empty value is kept for later calls.
                if (string.Empty.Equals(m_clientTemplateFileName))
                {
                    m_clientTemplateFileName = m_legacyReporter.Template;
                }

                return m_clientTemplateFileName;
            }
        }

        /// <summary>
        /// Generate policy report.
        /// </summary>
        /// <param name="policyReportXml">The policy report XML.</param>
        /// <returns>The standard report result.</returns>
        public IStandardReportResult GeneratePolicyReport(string policyReportXml)
        {
            OTAReport.QC9.IReporter2 reporter2 = (Dorvevia.TD.Client.OTAReport.QC9.IReporter2)m_legacyReporter;
            // The reporter is re-bound to its own current connection through the IReporter2
            // interface before a policy report is made. The cast throws if the legacy reporter
            // does not implement IReporter2.
            reporter2.SetConnection(m_legacyReporter.Connection, 0);
            reporter2.GeneratePolicyReport(policyReportXml);
            // Policy reports have no count, so the result always carries zero.
            return new StandardReportResult(0, reporter2.File);
        }
        #region IDisposable Members

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// StandardReportResult
    /// </summary>
    internal class StandardReportResult : IStandardReportResult
    {
        /// <summary>
        /// Report count.
        /// </summary>
        private int m_count;

        /// <summary>
        /// File name of result.ram
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="count">Count.</param>
        /// <param name="fileName">File name.</param>
        public StandardReportResult(int count, string fileName)
        {
            m_count = count;
            m_fileName = fileName;
        }

        /// <summary>
        /// Report count.
        /// </summary>
        public int Count
        {
            get
            {
                return m_count;
            }
        }

        /// <summary>
        /// File name of result.ram
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }
    }
}
