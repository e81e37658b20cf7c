/*
 * Exposes the shared empty field metadata through a static property.
 */
namespace Dorvevia.TD.Client.Ota.Core
{
  using Dorvevia.TD.Client.Ota.Api;

  public static class DefaultFieldMetaData
  {
    public static IFieldMetadata Value { get { return ProjectFieldMetadata.EmptyFieldMetaData; } }
  }
}
