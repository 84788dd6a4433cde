/*
 * Declares void-returning callback delegates taking a name with an AssetRef, a float, a
 * LoaderBase, or an AssetRef.
 */
using UnityEngine;

namespace ZensaRix.Res.Imple
{
    //-- void return type  --
	public delegate void Void_String_AssetRef( string name, AssetRef asset );
	public delegate void Void_Float( float num );
	public delegate void Void_LoaderBase( LoaderBase loader );
	public delegate void Void_AssetRef( AssetRef assRef );
}
