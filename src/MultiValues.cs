/*
 * Keeps a multi-value field's text and a sorted, ';'-delimited StringList in step in both
 * directions. Setting text rebuilds the list with its change events suspended. Editing the list
 * raises ListChanged, and the handler writes the list's text back through the Text setter, with a
 * flag that stops the list from being parsed again. MultiValue adds one step: every update also
 * writes the list's text into the owning entity's field.
 */
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api.FieldValue.MultiValue;

using System.Collections.Generic;
using Dorvevia.TD.Client.Ota.Api.FieldValue;
using Dorvevia.TD.Client.Ota.Api;
using System.ComponentModel;
using Dorvevia.TD.Client.Library.WeakEvent;
namespace Dorvevia.TD.Client.Ota.Core {
#region List implementations
	class GeneralList: IGeneralList { }
	class TestFolderList: ITestFolderList { }
	class UserList:       IUserList { }
	class HostList:       IHostList { }
	class ReleaseList:    IReleaseList { }
	class RequirementList: IRequirementList { }
	class TestSetFolderList: ITestSetFolderList { }
	class ReqTypeList:     IReqTypeList { }
	class CycleList: ICycleList { }
	class BaselineList: IBaselineList { }

#endregion
	/* Base class for multi-values type.
	 * 
	 * <remarks> Contains an observable list which has the multivalue delimiter
	 * by default</remarks>
	 * 
	 */
    public class BaseMultiValue : WeakEventListener , IMultiValue
    {
		private StringList m_values;
        private string m_text;
        /// <summary>
        /// False only while ListChangedHandler runs, so the text it writes back is not parsed into
        /// the list again.
        /// </summary>
        private bool m_shouldUpdateList = true;
		
		public BaseMultiValue( string multiValueText  ) {
			m_values = new StringList();
            m_values.Delimiter = ';';
            m_values.Sorted = true;
            
            // Null input becomes the empty string, so Text is never null.
            if (string.IsNullOrEmpty(multiValueText))
                multiValueText = string.Empty;
            UpdateTextAndList(multiValueText);
            // Subscribed only after the initial text is loaded, so loading it does not run the
            // write-back handler.
            m_values.ListChanged += new ListChangedEventHandler(ListChangedHandler);
		}

        public virtual void Update(string text)
        {
            if (text == null)
                text = string.Empty;
            UpdateTextAndList(text);
        }

        public string Text
        {
			get { return m_text; }
			set { Update(value); }
		}
		
		public IList<string> Values
		{
			get { return m_values; }
		}

        /* Observing my surrogate list - transform its changes to entity multivalueType - textValue updates
         */
        private void ListChangedHandler(object sender, ListChangedEventArgs args) {
            try {
                m_shouldUpdateList = false;
                // Goes through the virtual Update, so in MultiValue a list edit also reaches the
                // entity.
                this.Text = m_values.Text;
            }
            finally { m_shouldUpdateList = true; }
        }

        private void UpdateTextAndList(string text) {
            
            try {
                m_text = text;
                // Events stay suspended while the list is rebuilt, so parsing does not fire
                // ListChanged back into the handler; the finally resumes them even if parsing
                // throws.
                m_values.SuspendListChangedEvents();
                if (m_shouldUpdateList) 
                    m_values.Text = text;
            }
            finally {
                m_values.ResumeListChangedEvents(false);
            }
        }
        /// <summary>
        /// Gives subclasses the concrete StringList so they can read its Text.
        /// </summary>
        protected StringList InternalValues { get { return m_values; } }
    }
    class MultiValue : BaseMultiValue, IMultiValue {

        BaseEntity m_entity;
        string m_fieldName;

        public MultiValue( BaseEntity entity , string fieldName,  string multiValueText)
            :base( multiValueText) {
            m_entity = entity;
            m_fieldName = fieldName;
        }
        public override void  Update(string text)
        {
            // The base update runs first so the list and text are current before the entity is
            // written.
            base.Update(text);
            UpdateCorrespondingEntity();
        }
		private void UpdateCorrespondingEntity() {
			
			IFieldMetadata field = m_entity.Metadata.Fields[m_fieldName];
            // Passes the list's text, not the text argument, so the entity receives the value as
            // the sorted list holds it; the field is looked up by name on every update.
            m_entity.SetFieldValue(field, InternalValues.Text, false, null);
		}
	}
}
