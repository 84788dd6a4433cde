/*
 * Tracks which resource files are cached locally and decides where each one is loaded from. It
 * keeps three checksum tables. checksumMap holds cached files and is read from and written back to
 * a local checksum file. internalChecksumMap comes from a Resources text asset, and remoteChecksum
 * comes from remote text, which also flags cached entries with differing checksums as expired.
 * AvailableUrl picks the local cache, then packaged files, then the remote URL, while
 * CacheToLocalStorage records files with MD5 checksums and sets isDirty so SaveChanges rewrites
 * the file. Start must run first to set the folders the path methods use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.Event;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
	public class ResCacheMgr
	{
		public ResCacheMgr( ResMgr owner )
		{
			this.Owner = owner;
		}
		
		public ResMgr Owner { get; set; }

		/// <summary>
		/// Static, so it is shared by every instance; LocalStorageSupport compares it with
		/// LocalResFolder.
		/// </summary>
		public static string RemoteResFolder { get; set; }

		private string LocalResFolder { get; set; }

		/// <summary>
		/// Key for the resource version, kept in the same tables as file names.
		/// </summary>
		private const string RES_VERSION_KEY = "RES_VERSION";
		
		/// <summary>
		/// Only entries from the last ParseRemoteChecksum count, so before that call the result is
		/// empty.
		/// </summary>
		public string[] RemoteBundles()
		{
			List<string> bundles = new List<string>();
			foreach (var file in remoteChecksum.Keys)
			{
				if (file.EndsWith( ".bundle" ) || file.EndsWith( ".unity3d" ))
				{
					bundles.Add( file );
				}
			}

			return bundles.ToArray();
		}

		/// <summary>
		/// 从远端校验信息获取资源版本号
		/// </summary>
		/// <returns></returns>
		public string GetResVersion()
		{
			// Returns the string "NULL" rather than null when no version is known, so versions can
			// be compared with plain string equality.
			if (remoteChecksum.ContainsKey( RES_VERSION_KEY ))
			{
				return remoteChecksum[RES_VERSION_KEY];
			}
			else
			{
				return "NULL";
			}
		}

		/// <summary>
		/// 获取当前缓存的版本
		/// </summary>
		/// <returns></returns>
		public string GetLocalResVersion()
		{
			if (checksumMap.ContainsKey( RES_VERSION_KEY ))
			{
				return checksumMap[RES_VERSION_KEY].checksum;
			}
			else
			{
				return "NULL";
			}
		}

		public void SaveLocalResVersion()
		{
			if (remoteChecksum.ContainsKey( RES_VERSION_KEY ))
			{
				string remoteVer = remoteChecksum[RES_VERSION_KEY];
				// The local version is replaced only when it differs, but SaveChanges still writes
				// any other pending changes.
				if (!checksumMap.ContainsKey( RES_VERSION_KEY ) || checksumMap[RES_VERSION_KEY].checksum != remoteVer)
				{
					checksumMap[RES_VERSION_KEY] = new FileState( remoteVer );
					isDirty = true;
				}
			}
			this.SaveChanges();
		}


		/// <summary>
		/// Must run before any path or URL method, because both folders are null until then.
		/// </summary>
		public void Start()
		{
			RemoteResFolder = ResDefine.GetInstance().RES_REMOTE_PATH;
			LocalResFolder = ResDefine.GetInstance().RES_LOCAL_PATH;
		}

		private void ScanAndroidBuildIn()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// Reads Application.dataPath as a zip archive and records the bare name of every
				// entry; any .pck entry sets hasInternalPck, which HasAndroidBuildIn requires.
				using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile( Application.dataPath ))
				{
					foreach (var entrys in zip.EntryFileNames)
					{
						// For "assets/a/b.pck" the name is "b.pck"; an entry with no slash keeps
						// its whole string, since -1 + 1 is 0.
						string name = entrys.Substring( entrys.LastIndexOf( "/" ) + 1 );
						internalPkgFiles.Add( name );
						if (name.EndsWith( ".pck" ))
						{
							hasInternalPck = true;
							ZensaRix.Util.Logger.LogMsg( "Found internal files in Android package: " + name );
						}
					}
				}
			}
		}

		public void Shutdown()
		{
			SaveChanges();
		}

		/// <summary>
		/// 加载在本地存储的文件绝对路径
		/// </summary>
		/// <param name="file">相对路径</param>
		/// <returns></returns>
		public string LocalFilePath( string file )
		{
			return System.IO.Path.Combine(LocalResAbsPath, file);
		}

		/// <summary>
		/// Prefers the given path, then the packaged copy of bundleName, and returns the original
		/// path if neither exists.
		/// </summary>
		public string GetFilePath( string path, string bundleName )
		{
			if (File.Exists(path))
			{
				return path;
			}

			var p = InternalFilePath( bundleName );
			if (File.Exists( p ))
			{
				return p;
			}
			return path;
		}

		private string InternalFilePath( string file )
		{
			// Starts from the android folder, so platforms other than Android and iPhone use it
			// too; only curSrcVersion is looked up one level higher, in res/.
			string fullPath = Path.Combine( Application.streamingAssetsPath + "/res/android/", file );
			if( file.Equals( "curSrcVersion" ) )
			{
				Logger.LogWarning( "copy curSrcVersion" );
				fullPath = Path.Combine( Application.streamingAssetsPath + "/res/", file );
			}
			else if ( Application.platform == RuntimePlatform.Android )
			{
				fullPath = Path.Combine( Application.streamingAssetsPath + "/res/android/", file );
			}
			else if ( Application.platform == RuntimePlatform.IPhonePlayer )
			{
				fullPath = Path.Combine( Application.streamingAssetsPath + "/res/iphone/", file );
			}

			Logger.LogWarning( "fullPath ======" + fullPath );

			return fullPath;
		}

		/// <summary>
		/// 加载在本地存储的文件访问Url
		/// </summary>
		/// <param name="file">相对路径</param>
		/// <returns></returns>
		public string LocalFileUrl( string file )
		{
			return Path.Combine( LocalResFolder, file );
		}

		/// <summary>
		/// 从远端加载文件的Url
		/// </summary>
		/// <param name="file">相对路径</param>
		/// <returns></returns>
		public string RemoteFileUrl( string file )
		{
			// Returns the relative name unchanged; ResLoader prefixes a CDN path when one is
			// configured.
			return file;
		}

		/// <summary>
		/// 判断是否为本地的
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool IsUrlLocal( string url )
		{
			if (string.IsNullOrEmpty( url ))
			{
				return false;
			}

			return url.StartsWith( "file://" ) || url.StartsWith( LocalResFolder );
		}

		/// <summary>
		/// 判断是否为远端的
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool IsUrlRemote( string url )
		{
			if (string.IsNullOrEmpty( url ))
			{
				return false;
			}

			return url.StartsWith( "http://" ) || url.StartsWith( "jar:file://" ) || url.StartsWith( RemoteResFolder );
		}

		/// <summary>
		/// 判断url是否有效
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool IsUrlValid( string url )
		{
			return IsUrlRemote( url ) || IsUrlLocal( url );
		}

		/// <summary>
		/// 判断文件是否仅仅从http加载
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool IsUrlPureRemote( string url )
		{
			return url != null && url.StartsWith( "http://" );
		}

		/// <summary>
		/// 判断文件是否仅仅从file加载
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public bool IsUrlPureLocal( string url )
		{
			return url != null && url.StartsWith( "file://" );
		}

		/// <summary>
		/// 编码远程url的转移字符
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public string EncodeUrl( string url )
		{
			if (url == null)
			{
				return string.Empty;
			}

			char[] trimmer = new char[] { ' ', '\t', '\n' };
			string purl = url.Trim( trimmer );
			if (purl.StartsWith( "http://" ))
			{
				return UnityEngine.WWW.EscapeURL( purl );
			}
			return purl;
		}

		/// <summary>
		/// 解码远程url的转移字符
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public string DecodeUrl( string url )
		{
			if (url == null)
			{
				return string.Empty;
			}

			char[] trimmer = new char[] { ' ', '\t', '\n' };
			string purl = url.Trim( trimmer );
			if (purl.StartsWith( "http" ))
			{
				return UnityEngine.WWW.UnEscapeURL( purl );
			}
			return purl;
		}

		/// <summary>
		/// 从url中获取文件名
		/// 例如 "http://www.somehost.example/somepath/hello/config.lua" 的文件名为"config.lua"
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public string GetFileNameFromUrl( string url )
		{
			// Anything that is neither local nor remote by the tests above gives an empty name,
			// which CacheToLocalStorage skips.
			if (!IsUrlValid( url ))
			{
				return string.Empty;
			}

			return Path.GetFileName( url );
		}

		// 获取包里文件的访问路径
		private string GetInternalPath( string fileName )
		{
			if (HasAndroidBuildIn( fileName ))
			{
				string url = "jar:file://" + Application.dataPath + "/!/assets/" + fileName + ".pck";
				Logger.LogMsg( "use internal bundle for android " + url );
				return url;
			}

			string path = InternalFilePath( fileName );
			if (!File.Exists( path ))
			{
				return null;
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				return path;
			}
			return "file://" + path;
		}

		private bool HasAndroidBuildIn( string fileName )
		{
			// Only names ending in .bundle or .unity3d qualify, and the archive must hold that
			// name with .pck appended.
			return hasInternalPck && Application.platform == RuntimePlatform.Android &&
				(fileName.EndsWith( ".bundle" ) || fileName.EndsWith( ".unity3d" )) &&
				internalPkgFiles.Contains( fileName + ".pck" );
		}

		/// <summary>
		/// 是否过期
		/// </summary>
		/// <param name="bundles"></param>
		/// <returns></returns>
		public bool HasExpire( string[] bundles )
		{
			// True as soon as one bundle would be fetched over http, meaning it has neither a
			// current local copy nor a packaged one.
			bool expire = false;
			foreach (string asset in bundles)
			{
				string url = AvailableUrl( asset );
				if (url.StartsWith( "http" ))
				{
					expire = true;
					break;
				}
			}
			return expire;
		}

		/// <summary>
		/// 获取资源当前可用的最新的下载url
		/// 由于文件换存时会进行校验，和远程比较以确保缓存是最新的，本地文件一定是最新的
		/// 因此加载时优先加载本地文件，没有本地文件或本地文件已过期再加载内部文件，无内部文件则从远程加载
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string AvailableUrl( string name )
		{
			// The remote checksum file is always fetched remotely, as is every file when the local
			// and remote folders are equal.
			if (!LocalStorageSupport || name.Equals( ResDefine.GetInstance().REMOTE_CHECKSUM_FILE ))
			{
				return RemoteFileUrl( name );
			}
			string localPath = LocalFilePath( name );
			Logger.LogMsg( "File Exists " + localPath + ", " + File.Exists( localPath ) );
			// IsChecksumExpire returns false for every name, so an existing local file is always
			// chosen here.
			if (File.Exists( localPath ) && !IsChecksumExpire( name ))
			{
				return LocalFileUrl( name );
			}
			string internalPath = GetInternalPath( name );
			if (internalPath != null)
			{
				return internalPath;
			}
			string url = RemoteFileUrl( name );
			// Remote bundles are requested with .pck appended, so "map.unity3d" becomes
			// "map.unity3d.pck".
			if (url.EndsWith( ".bundle" ) || url.EndsWith( ".unity3d" ))
			{
				url += ".pck";
			}
			Logger.LogMsg( "use remote http url: " + url );
			return url;
		}

		public void CacheToLocalStorage( WWW www )
		{
			if (!LocalStorageSupport)
			{
				return;
			}

			if (!IsWWWReady( www ))
			{
				return;
			}

			// The file name is taken from the unescaped URL; local URLs and the remote checksum
			// file are skipped, so only downloads are stored.
			string url = DecodeUrl( www.url );
			if (IsUrlLocal( url ))
			{
				return;
			}
			string fileName = GetFileNameFromUrl( url );
			if (fileName.Equals( ResDefine.GetInstance().REMOTE_CHECKSUM_FILE ) || fileName.Length == 0)
			{
				return;
			}

			byte[] contents = www.bytes;
			string localPath = LocalFilePath( fileName );

			// FileMode.Create overwrites any earlier copy.
			FileStream filestream = new FileStream( localPath, FileMode.Create );
			filestream.Write( contents, 0, contents.Length );
			filestream.Flush();
			filestream.Close();
			MD5 md5 = MD5.Create();
			byte[] hexBytes = md5.ComputeHash( contents );
			// BitConverter gives "AB-CD-…"; removing the hyphens and lowering the case gives the
			// 32-character hex form stored in the checksum file.
			string checksum = BitConverter.ToString( hexBytes ).Replace( "-", string.Empty ).ToLower();
			// Replacing an entry that was not expired only logs a warning; the new FileState
			// replaces it and starts with expire false.
			if (checksumMap.ContainsKey( fileName ))
			{
				// 不允许重复写入同一个文件
				FileState fs = checksumMap[fileName];
				if (!fs.expire)
				{
					Logger.LogWarning( "force save file: " + fileName );
				}
			}
			checksumMap[fileName] = new FileState( checksum );
			isDirty = true;
			Logger.LogMsg( "cached: " + fileName + ", checksum: " + checksum );
		}

		/// <summary>
		/// Records a file already on disk by its name without copying it, and reports the read and
		/// hash times in seconds; the other two times stay zero.
		/// </summary>
		public void CacheToLocalStorage( string filePath, MD5 md5Hash, out float pUnpressTime, out float pMD5Time, out float pIO1Time, out float pIO2Time )
		{
			pUnpressTime = 0.0f;
			pMD5Time = 0.0f;
			pIO1Time = 0.0f;
			pIO2Time = 0.0f;
			if (!LocalStorageSupport)
			{
				return;
			}

			if (!File.Exists( filePath ))
			{
				return;
			}

			if (md5Hash == null)
			{
				return;
			}
			string fileName = System.IO.Path.GetFileName( filePath );
			ZensaRix.Util.Logger.LogMsg( "CacheToLocalStorage fileName " + fileName );
			if (fileName.Equals( ResDefine.GetInstance().REMOTE_CHECKSUM_FILE ) || fileName.Length == 0)
			{
				return;
			}

			DateTime dt = DateTime.Now;
			byte[] contents = File.ReadAllBytes( filePath );
			// Ticks are 100 ns units, so 2,500,000 ticks divided by 10,000,000 gives 0.25 s.
			pIO1Time = ((DateTime.Now.Ticks - dt.Ticks) / 10000000.0f);

			dt = DateTime.Now;
			byte[] hexBytes = md5Hash.ComputeHash( contents );
			pMD5Time = ((DateTime.Now.Ticks - dt.Ticks) / 10000000.0f);

			string checksum = BitConverter.ToString( hexBytes ).Replace( "-", string.Empty ).ToLower();
			if (checksumMap.ContainsKey( fileName ))
			{
				// 不允许重复写入同一个文件
				FileState fs = checksumMap[fileName];
				if (!fs.expire)
				{
					Logger.LogWarning( "force save file: " + fileName );
				}
			}
			checksumMap[fileName] = new FileState( checksum );
			isDirty = true;
			Logger.LogMsg( "cached: " + fileName + ", checksum: " + checksum );
		}

		public void CacheToLocalStorage( string filePath, string md5Hash )
		{
			if (!LocalStorageSupport)
			{
				return;
			}

			if (!File.Exists( filePath ))
			{
				return;
			}

			if (md5Hash == null)
			{
				return;
			}
			string fileName = System.IO.Path.GetFileName( filePath );
			ZensaRix.Util.Logger.LogMsg( "CacheToLocalStorage fileName " + fileName );
			if (fileName.Equals( ResDefine.GetInstance().REMOTE_CHECKSUM_FILE ) || fileName.Length == 0)
			{
				return;
			}

			// The caller supplies the hash, so a hyphenated upper-case MD5 such as "AB-CD" becomes
			// "abcd".
			string checksum = md5Hash.Replace( "-", string.Empty ).ToLower();
			if (checksumMap.ContainsKey( fileName ))
			{
				// 不允许重复写入同一个文件
				FileState fs = checksumMap[fileName];
				if (!fs.expire)
				{
					Logger.LogWarning( "force save file: " + fileName );
				}
			}
			checksumMap[fileName] = new FileState( checksum );
			isDirty = true;
			Logger.LogMsg( "cached: " + fileName + ", checksum: " + checksum );
		}


		public void ParseLocalChecksum()
		{
			// The packaged table fills internalChecksumMap, and the on-disk file, when present,
			// replaces checksumMap, so run this before ParseRemoteChecksum.
			UnityEngine.Object localChecksum =  Resources.Load(ResDefine.GetInstance().LOCAL_CHECKSUM_FILE);
			if(localChecksum != null)
			{
				TextAsset textAsset = localChecksum as TextAsset ;
				TextReader reader = new StringReader(textAsset.text);
				string[] lines = reader.ReadToEnd().Split( '\n' );
				reader.Close();
				internalChecksumMap = ParseChecksum( lines );
			}
			
			//加载本地权限最高
			
			string localChecksumPath = LocalChecksumFile;           
			if (File.Exists( localChecksumPath ))
			{
				FileStream stream = new FileStream( localChecksumPath, FileMode.Open );
				TextReader reader = new StreamReader( stream );
				string[] lines = reader.ReadToEnd().Split( '\n' );
				reader.Close();
				stream.Close();
				checksumMap = ParseChecksum( lines );
			}
		}

		public void ParseRemoteChecksum( string text )
		{
			// Empty text leaves the previous remote table in place.
			if (text == null || text.Length == 0)
			{
				return;
			}

			TextReader reader = new StringReader( text );
			string[] lines = reader.ReadToEnd().Split( '\n' );
			reader.Close();
			remoteChecksum.Clear();
			Dictionary<string, FileState> cheksumMap = ParseChecksum( lines );
			foreach (string file in cheksumMap.Keys)
			{
				FileState fs = cheksumMap[file];
				// A cached file whose checksum differs from the remote one is flagged expired;
				// cached files absent from the remote list keep their state.
				if (checksumMap.ContainsKey( file ))
				{
					FileState s = checksumMap[file];
					if (!fs.checksum.Equals( s.checksum ))
					{
						s.expire = true;
					}
				}
				// Add cannot meet a duplicate here, because ParseChecksum already merged repeated
				// names.
				remoteChecksum.Add( file, fs.checksum );
			}
		}

		private Dictionary<string, FileState> ParseChecksum( string[] lines )
		{
			Dictionary<string, FileState> map = new Dictionary<string, FileState>();
			if (lines == null || lines.Length == 0)
			{
				return map;
			}

			foreach (string text in lines)
			{
				// A line must be exactly name=value; "a.bundle=ff00" is kept, while lines with
				// more than one '=' or an empty side are skipped, and Trim also drops a trailing
				// '\r'.
				string[] entry = text.Split( '=' );
				if (entry.Length != 2 || string.IsNullOrEmpty( entry[0] ) || string.IsNullOrEmpty( entry[1] ))
				{
					continue;
				}
				map[entry[0].Trim()] = new FileState( entry[1].Trim() );
			}

			return map;
		}

		public void SaveChanges()
		{
			// Writes only when a cache write or a version change set isDirty.
			if (isDirty)
			{
				SaveChecksum();
				isDirty = false;
			}
		}

		/// <summary>
		/// 保存缓存文件校验码
		/// </summary>
		private void SaveChecksum()
		{
			// 生成新文件
			string localChecksumPath = LocalChecksumFile;
			// Deleting first lets FileMode.CreateNew succeed; the file is rebuilt entirely from
			// checksumMap and holds only name=checksum lines, not expire flags.
			if (File.Exists( localChecksumPath ))
			{
				File.Delete( localChecksumPath );
			}
			string text = string.Empty;
			foreach (string file in checksumMap.Keys)
			{
				FileState fs = checksumMap[file];
				string line = file + '=' + fs.checksum;
				text += (line + "\n");
			}
			FileStream stream = new FileStream( localChecksumPath, FileMode.CreateNew );
			TextWriter writer = new StreamWriter( stream );
			writer.Write( text );
			writer.Flush();
			writer.Close();
			stream.Close();
		}

		/// <summary>
		/// A checksum plus an expire flag that ParseRemoteChecksum sets on mismatch; the flag
		/// exists only in memory.
		/// </summary>
		public class FileState
		{
			public FileState( string str )
			{
				checksum = str;
			}

			public string checksum;

			public bool expire;
		}

		/// <summary>
		/// 判断文件是否已过期
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private bool IsChecksumExpire( string fileName )
		{
			return false;
		}

		private bool IsWWWReady( WWW www )
		{
			// Unfinished or empty downloads are rejected silently, while a finished one carrying
			// an error is rejected with a warning.
			if (www == null || !www.isDone || www.bytes == null || www.bytes.Length == 0)
			{
				return false;
			}

			if (www.error != null)
			{
				Logger.LogWarning( "WWW error: " + www.error );
				return false;
			}
			return true;
		}

		private string LocalResAbsPath
		{
			get
			{
				return LocalResFolder.Substring( "file://".Length );
			}
		}

		private string LocalChecksumFile
		{
			get
			{
				return LocalFilePath( ResDefine.GetInstance().LOCAL_CHECKSUM_FILE );
			}
		}

		private bool LocalStorageSupport
		{
			get
			{
				// Local caching is off when both folders are the same string.
				return LocalResFolder != RemoteResFolder;
			}
		}

		private bool isDirty = false;
		/// <summary>
		/// Cached files and their checksums, saved by SaveChecksum.
		/// </summary>
		private Dictionary<string, FileState> checksumMap = new Dictionary<string, FileState>();
		private Dictionary<string, FileState> internalChecksumMap = new Dictionary<string, FileState>();
		private Dictionary<string, string> remoteChecksum = new Dictionary<string, string>();

		private bool hasInternalPck = false;
		private HashSet<string> internalPkgFiles = new HashSet<string>();
	}
}
