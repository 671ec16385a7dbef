// Stand-in for the maker's platform library Ixlelin.Framework.Bussiness: UID02185AUI imports the namespace and uses none of its types,
// so it holds only this marker, which lets the import resolve.
namespace Ixlelin.Framework.Bussiness
{
	internal class ZZNamespace { }
}
