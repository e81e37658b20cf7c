using System;
using Dorvevia.TD.Client.Ota.Api;
using System.Runtime.InteropServices;

namespace Dorvevia.TD.Client.Ota.Core
{
    /// <summary>
    /// This delegate translates the foreign exceptions such as COM exceptions to the API's target object model exceptions such
    /// as the ServerException or ConnectionException. The SDK level implementation has factory methods
    /// </summary>
    public delegate Exception LegacyExceptionTranslator(COMException exception);
}
