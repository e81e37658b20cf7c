/*
 * Builds a small in-memory project with a BUG table of three fields and three rows, then wraps it
 * in a Connection and authenticates it. It registers IDefect, whose descriptor DefectTable ties to
 * the BUG legacy factory, and prints the field metadata the resulting factory reports. It deletes
 * defect 2, then attaches a Deleting listener that cancels, so the next deletion throws. Finally
 * it lists the remaining defects and prints a multi-value's parts.
 */
using System;

using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.Core;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Example {
    // The example's own entity type: a defect, a row of the BUG table.
    public interface IDefect: IBaseEntity { }
    public class Defect: BaseEntity, IDefect { }

    class DefectTable: ILegacyEntityTypeDescriptor<IDefect> {
        public QC9.IBaseFactory GetLegacyFactory(ITDConnection tdConnection) {
            // The cast means this descriptor works only with a TDConnection; it looks up the table
            // that Main adds under the same name.
            return ((TDConnection)tdConnection)["BUG"];
        }
    }

    /// <summary>
    /// Connects the library to a small in-memory project (the stand-in of stubs/) and uses it.
    /// </summary>
    static class Program {
        static void Main() {
            TDConnection project = new TDConnection();
            TableFactory bugs = project.AddTable("BUG");
            bugs.AddField("BG_BUG_ID", 1, new FieldProperty { IsSystem = true, IsReadOnly = true });
            bugs.AddField("BG_SUMMARY", 3, new FieldProperty { IsSystem = true, IsRequired = true, EditMask = "Cc_" });
            bugs.AddField("BG_DETECTED", 5, new FieldProperty { IsActive = true });
            for (int id = 1; id <= 3; id++) {
                // The summary of each row is "defect 1" to "defect 3", matching the ids given to
                // AddRow.
                bugs.AddRow(id)["BG_SUMMARY"] = "defect " + id;
            }

            Connection connection = new Connection(project, null);
            Authentication.AuthenticateConnection("example-client", connection);
            foreach (var clientType in project.ClientTypes) {
                Console.WriteLine("client type: {0}, key {1}", clientType.Key, clientType.Value);
            }

            // The descriptor names BG_SUMMARY and is paired with DefectTable, so the IDefect
            // factory reads the BUG table.
            EntityTypeManager.RegisterEntityType(
                new EntityTypeDescriptorImpl<IDefect, Defect>(new Noun("Defect", "Defects"), "BG_SUMMARY", null, new Type[0]),
                new DefectTable());
            Factory<IDefect> defects = new Factory<IDefect>(connection);
            foreach (IFieldMetadata field in defects.FieldsMetaData.Values) {
                Console.WriteLine("field {0}: {1}, mask '{2}'", field.Name, field.Type.NativeType.Name, field.Appearance.EditMask);
            }

            // No Deleting listener is attached yet, so nothing can cancel this deletion.
            defects.DeleteEntity(defects.GetEntity(2));
            connection.DataEvents.Deleting += (sender, e) => e.Cancel = true;
            try {
                // AssertItemDeletionAllowed throws OperationCanceledException when a listener sets
                // Cancel and the deletion is cancelable; the catch below expects that.
                defects.DeleteEntity(defects.GetEntity(3));
            } catch (OperationCanceledException e) {
                Console.WriteLine("deleting defect 3: {0}", e.Message);
            }
            foreach (IDefect defect in defects.NewList(defects.NewListConfiguration())) {
                Console.WriteLine("defect {0}", defect.Id);
            }
            Console.WriteLine("multi-value 'b;a' holds {0}", string.Join(", ", new BaseMultiValue("b;a").Values));
        }
    }
}
