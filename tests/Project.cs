/*
 * Builds a small legacy project for the tests. It registers a defect and a step entity type once,
 * then fills a BUG table with typed fields and three rows and a STEP table with one row. All of
 * this is wrapped in a Connection from which defect factories are made.
 */
using System;
using Dorvevia.TD.Client.Library;
using Dorvevia.TD.Client.Ota.Api;
using Dorvevia.TD.Client.Ota.QC9;

namespace Dorvevia.TD.Client.Ota.Core.Tests {
    // The tests' own entity types, as a library caller registers them.
    public interface IDefect: IBaseEntity { }
    public class Defect: BaseEntity, IDefect { }
    public interface IRun: IParentEntity<IStep> { }
    public interface IStep: IChildEntity<IRun> { }
    public class Step: BaseEntity, IStep { }

    /// <summary>
    /// Binds an entity type to a legacy table by name; the cast means it only works with the tests'
    /// TDConnection.
    /// </summary>
    public class Table<T>: ILegacyEntityTypeDescriptor<T> where T : IBaseEntity {
        private readonly string m_name;
        public Table(string name) { m_name = name; }
        public QC9.IBaseFactory GetLegacyFactory(ITDConnection tdConnection) { return ((TDConnection)tdConnection)[m_name]; }
    }

    /// <summary>
    /// A small project in the stand-in: a BUG table and a STEP table.
    /// </summary>
    public class Project {
        /// <summary>
        /// The type array lists parent entity types: none for a defect, and IRun for a step.
        /// </summary>
        public static readonly EntityTypeDescriptorImpl<IDefect, Defect> Defects = new EntityTypeDescriptorImpl<IDefect, Defect>(new Noun("Defect", "Defects"), "BG_SUMMARY", "BG_ATTACHMENT", new Type[0]);
        public static readonly EntityTypeDescriptorImpl<IStep, IRun, Step> Steps = new EntityTypeDescriptorImpl<IStep, IRun, Step>(new Noun("Step", "Steps"), "ST_NAME", "ST_ATTACHMENT", new[] { typeof(IRun) });

        /// <summary>
        /// A static constructor runs once, before the first Project is built, so the registration
        /// is not repeated however many tests create a project.
        /// </summary>
        static Project() {
            EntityTypeManager.RegisterEntityType(Defects, new Table<IDefect>("BUG"));
            EntityTypeManager.RegisterEntityType(Steps, new Table<IStep>("STEP"));
        }

        public readonly TDConnection Legacy = new TDConnection();
        public readonly TableFactory Bugs;
        public readonly Connection Connection;

        public Project() {
            Bugs = Legacy.AddTable("BUG");
            // The number is the legacy type code, which is mapped to field types as
            // FieldMetadataTests checks.
            Bugs.AddField("BG_BUG_ID", 1, new FieldProperty { IsSystem = true, IsReadOnly = true, IsActive = true, Label = "Defect ID" });
            Bugs.AddField("BG_SUMMARY", 3, new FieldProperty { IsSystem = true, IsRequired = true, IsVerify = true, IsActive = true, Size = 255, Label = "Summary", EditMask = "Cc_" });
            Bugs.AddField("BG_DESCRIPTION", 4, new FieldProperty { IsActive = true, KeepsHistory = true });
            Bugs.AddField("BG_DETECTED", 5, new FieldProperty { IsActive = true, CanBeGroupedBy = true, EditMask = "\\C<>c!<" });
            Bugs.AddField("BG_CLOSED", 6, new FieldProperty { IsSystem = true, IsToSum = true });
            Bugs.AddField("BG_USERS", 8, new FieldProperty { IsActive = true, IsMultiValue = true });
            // Both of these are expected to be left out of the factory's fields: the first is
            // neither active nor system, and the second has no properties.
            Bugs.AddField("BG_USER_01", 3, new FieldProperty { IsActive = false });
            Bugs.AddField("BG_NO_PROPERTY", 3, null);
            // Rows 1 to 3 get only a summary, so BG_USERS stays null until a test writes it.
            for (int id = 1; id <= 3; id++) {
                Bugs.AddRow(id)["BG_SUMMARY"] = "defect " + id;
            }
            Legacy.AddTable("STEP").AddRow(1);
            Connection = new Connection(Legacy, null);
        }

        public Factory<IDefect> NewDefectFactory() { return new Factory<IDefect>(Connection); }
    }
}
