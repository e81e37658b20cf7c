using Dorvevia.TD.Client.Ota.Api;

namespace Dorvevia.TD.Client.Ota.Core {
	/// <summary>
	/// RootValueNode delegate is to be installed by SDK time to create root nodes.
	/// </summary>
	public delegate IRootValueNode RootValueNodeDelegate(IConnection connection , int fieldType, string editStyle , object rootId);
}
