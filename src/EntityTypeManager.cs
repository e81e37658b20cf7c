using System;
using System.Collections.Concurrent;

using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
    /// <summary>
    /// Process-wide registry of the entity types a caller registers: each entity type's
    /// descriptor and legacy descriptor.
    /// </summary>
    public static class EntityTypeManager {
        private static readonly ConcurrentDictionary<Type, EntityTypeDescriptor> s_descriptors = new ConcurrentDictionary<Type, EntityTypeDescriptor>();
        private static readonly ConcurrentDictionary<Type, ILegacyEntityTypeDescriptor> s_legacyDescriptors = new ConcurrentDictionary<Type, ILegacyEntityTypeDescriptor>();

        /// <summary>
        /// Registers the descriptors of an entity type; a later registration replaces an earlier one.
        /// </summary>
        public static void RegisterEntityType<T>(EntityTypeDescriptor descriptor, ILegacyEntityTypeDescriptor<T> legacyDescriptor) where T : IBaseEntity {
            s_descriptors[typeof(T)] = descriptor;
            s_legacyDescriptors[typeof(T)] = legacyDescriptor;
        }

        public static EntityTypeDescriptor GetEntityTypeDescriptor(Type entityType) {
            return s_descriptors[entityType];
        }

        public static ILegacyEntityTypeDescriptor<T> GetLegacyEntityTypeDescriptor<T>() where T : IBaseEntity {
            return (ILegacyEntityTypeDescriptor<T>)s_legacyDescriptors[typeof(T)];
        }

        /// <summary>
        /// Creates an entity through its registered descriptor, binds it to its factory and id,
        /// then lets the descriptor and the delegate, if any, initialize it.
        /// </summary>
        public static T CreateEntity<T>(IBaseFactory factory, object id, InitializeEntityDelegate<T> initializeEntity) where T : class, IBaseEntity {
            IEntityTypeDescriptor<T> descriptor = (IEntityTypeDescriptor<T>)GetEntityTypeDescriptor(typeof(T));
            T entity = descriptor.CreateEntity();
            ((BaseEntity)(IBaseEntity)entity).Bind(factory, id);
            descriptor.InitializeEntity(entity);
            if (initializeEntity != null) {
                initializeEntity(entity);
            }
            return entity;
        }
    }
}
