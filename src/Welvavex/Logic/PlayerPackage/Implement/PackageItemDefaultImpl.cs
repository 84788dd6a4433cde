/*
 * Abstract base for package items implementing IPackageItem. Every member is abstract, and the
 * constructor accepts the wrapped item but keeps nothing, so each subclass must store it itself.
 */
namespace Welvavex.Logic.PlayerPackage.Implement
{
	public abstract class PackageItemDefaultImpl:IPackageItem
	{
		public abstract void Add ();

		public abstract void Remove ();

		public abstract void Update (object obj);

		public abstract int Id ();

		public abstract float GetItemWeight ();

		public abstract float GetItemCount ();

		public abstract float GetItemMaxCount ();

		public abstract object GetData ();

		public PackageItemDefaultImpl (object item)
		{
		}
	}
}
