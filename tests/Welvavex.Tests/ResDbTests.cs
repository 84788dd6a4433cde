/*
 * Tests build an empty SQLite database from the shipped schema and check that every table loader
 * in the Db namespace runs against it. They also feed hand-written text to the bundle index,
 * dependency map and checksum parsers and assert which lines survive. The update tests write an
 * archive, its md5 file and a ".flag" side by side so DownMgr skips fetching and goes straight to
 * checking and unpacking; each test then inspects the directory for what was extracted or deleted.
 * Every test works in its own fresh temp directory, and the "Engine" collection keeps these tests
 * from running in parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.Res.Imple;

namespace Welvavex.Tests
{
    /// <summary>
    /// The database built from src/ZensaRix/Db/schema.sql, the bundle index and dependency files,
    /// the checksum file, and the unpacking of update archives.
    /// </summary>
    [Collection("Engine")]
    public class ResDbTests
    {
        static string NewDir()
        {
            // The "N" format gives 32 hex digits with no dashes, so every call yields a new
            // directory; nothing here deletes these directories afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "resdb_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The schema that ships with the code, found from this file's place in the tree.
        /// </summary>
        static string SchemaFile([CallerFilePath] string thisFile = "")
        {
            // CallerFilePath supplies this source file's compile-time path,
            // tests/Welvavex.Tests/ResDbTests.cs, so going up two folders from its directory
            // reaches the tree root. This only works while the source tree is present at that
            // path.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", "src", "ZensaRix", "Db", "schema.sql"));
        }

        [Fact]
        public void AllTablesLoadFromDatabaseBuiltFromSchema()
        {
            string dataPath = NewDir();
            EngineHost.DataPath = dataPath;
            string dbDir = IResFact.Inst().GetResPath(EResPathType.CC_EDITOR);
            Directory.CreateDirectory(dbDir);
            // With Pooling=False, disposing the connection really closes the file, so DataBaseMgr
            // can open static_client.bytes afterwards without a pooled handle still holding it.
            using (var conn = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + dbDir + "/static_client.bytes;Pooling=False"))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                // The whole schema is sent as one command text, and ExecuteNonQuery runs each
                // statement in it in turn.
                cmd.CommandText = File.ReadAllText(SchemaFile());
                cmd.ExecuteNonQuery();
            }

            // Start must precede the loaders, and the finally block makes Shutdown run even when
            // an assertion fails.
            DataBaseMgr.GetInstance().Start();
            try
            {
                Assert.True(DataBaseMgr.GetInstance().IsMgrInited());
                // Loaders are found by reflection as every type in ZensaRix.Db with a public
                // static parameterless LoadAllData. The count pins that set, so adding or removing
                // a table class fails the test until the number is changed.
                var loaders = typeof(DataBaseMgr).Assembly.GetTypes()
                    .Where(t => t.Namespace == "ZensaRix.Db")
                    .Select(t => t.GetMethod("LoadAllData", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null))
                    .Where(m => m != null).ToList();
                Assert.Equal(77, loaders.Count);
                foreach (MethodInfo load in loaders)
                {
                    load.Invoke(null, null);
                }

                // Nothing but the schema writes to this database, so these values come from rows
                // the schema itself inserts; skill_info gets none.
                Assert.Equal("about:blank", config_info.GetDataById(18).game_state);
                Assert.Equal(1, version_info.GetDataCount());
                Assert.Equal(0, skill_info.GetDataCount());
            }
            finally
            {
                DataBaseMgr.GetInstance().Shutdown();
            }
        }

        [Fact]
        public void BundleIndexKeepsFirstEntryOfWellFormedLines()
        {
            ResIdxMap map = new ResIdxMap();
            // Spaces and the "\r" of "\r\n" are trimmed. Lines with no colon or more than one
            // colon are dropped, and a repeated key keeps its first bundle. The ":lonely.bundle"
            // line with an empty key adds nothing to the bundle list either.
            map.Parse("a.prefab:a.bundle\n b.png : c.bundle \r\nno_colon\nx:y:z\na.prefab:other.bundle\n:lonely.bundle");

            Assert.Equal("a.bundle", map.GetBundle("a.prefab"));
            Assert.Equal("c.bundle", map.GetBundle("b.png"));
            Assert.Null(map.GetBundle("no_colon"));
            Assert.Null(map.GetBundle("x"));
            // Only "a.prefab" is indexed, yet a path ending in that name counts as present.
            Assert.True(map.HasRes("UI/Prefab/a.prefab"));
            Assert.Equal(new[] { "a.bundle", "c.bundle" }, map.GetBundles());
        }

        [Fact]
        public void DependencyMapListsEachBundlesOwnDependencies()
        {
            BundleDepMap map = new BundleDepMap();
            // The list is split on commas, trimmed, and repeats collapse to the first occurrence.
            // "font.bundle:" with nothing after it yields null rather than an empty list. The
            // second ui.bundle line is ignored, and "broken" is dropped.
            map.Parse("ui.bundle: common.bundle, font.bundle ,common.bundle\nfont.bundle:\nui.bundle:other.bundle\nbroken");

            Assert.Equal(new[] { "common.bundle", "font.bundle" }, map.GetDepBundles("ui.bundle"));
            Assert.Null(map.GetDepBundles("font.bundle"));
            Assert.Null(map.GetDepBundles("missing.bundle"));
        }

        [Fact]
        public void ChecksumLinesGiveVersionAndBundles()
        {
            ResCacheMgr cache = new ResCacheMgr(null);
            // Only the RES_VERSION line sets the version. Other lines count as bundles only when
            // the name ends in .bundle or .unity3d and both sides are non-empty, so c.txt, "=x"
            // and "d.bundle=" are all excluded.
            cache.ParseRemoteChecksum("RES_VERSION=3\na.bundle = 0123abcd\nb.unity3d=ff\nc.txt=11\nbad line\n=x\nd.bundle=\n");

            Assert.Equal("3", cache.GetResVersion());
            Assert.Equal(new[] { "a.bundle", "b.unity3d" }, cache.RemoteBundles());
        }

        static string Md5(byte[] bytes)
        {
            // Gives lowercase hex without dashes. The first update test upper-cases it and appends
            // "\r\n" to show the md5 check ignores case and trailing line ends.
            return BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", string.Empty).ToLower();
        }

        /// <summary>
        /// Runs DownMgr on an archive already downloaded (its ".flag" is there, so nothing is
        /// fetched) and returns the step that ended the run and whether it succeeded.
        /// </summary>
        static KeyValuePair<string, bool> RunUpdate(string archive)
        {
            File.WriteAllText(archive + ".flag", string.Empty);
            DownMgr mgr = new DownMgr();
            mgr.AddDownloadURL("http://127.0.0.1/" + Path.GetFileName(archive), archive, true);
            mgr.SetDowningHandler((step, max) => { });
            mgr.SetSpeedHandler(speed => { });
            string endStep = null;
            bool endSucc = false;
            // The results are read right after Start returns, so this relies on Start finishing
            // the whole run and calling back before it returns when nothing has to be fetched.
            mgr.Start((step, succ, errorCode) => { endStep = step; endSucc = succ; });
            // No Shutdown: it clears the speed handler that DownMgr's speed timer may be calling
            // on a pool thread right then.
            return new KeyValuePair<string, bool>(endStep, endSucc);
        }

        static byte[] Zip(params string[] nameAndText)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
                {
                    // Arguments are taken as name/text pairs, so an odd count throws on the
                    // missing text.
                    for (int i = 0; i < nameAndText.Length; i += 2)
                    {
                        using (var w = new StreamWriter(zip.CreateEntry(nameAndText[i]).Open()))
                        {
                            w.Write(nameAndText[i + 1]);
                        }
                    }
                }
                // ToArray comes after the ZipArchive is disposed, because disposing is what writes
                // the archive's central directory.
                return ms.ToArray();
            }
        }

        [Fact]
        public void UpdateArchiveWithMatchingMd5IsUnpacked()
        {
            string dir = NewDir();
            byte[] zip = Zip("resource_1/a.txt", "A", "upd.sql", "UPDATE version_info SET ver = 2;");
            File.WriteAllBytes(Path.Combine(dir, "resource_1.zip"), zip);
            File.WriteAllText(Path.Combine(dir, "resource_1.md5"), Md5(zip).ToUpper() + "\r\n");

            var end = RunUpdate(Path.Combine(dir, "resource_1.zip"));

            // Entry folders are kept and paths are resolved against the folder holding the
            // archive: resource_1/a.txt and upd.sql both land under dir.
            Assert.Equal(new KeyValuePair<string, bool>("unzip", true), end);
            Assert.Equal("A", File.ReadAllText(Path.Combine(dir, "resource_1", "a.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "upd.sql")));
        }

        [Fact]
        public void UpdateArchiveWithWrongMd5IsDeletedUnpacked()
        {
            string dir = NewDir();
            File.WriteAllBytes(Path.Combine(dir, "resource_2.zip"), Zip("b.txt", "B"));
            // Thirty-two zeros cannot match, so the run stops at the "md5" step. That step removes
            // both the zip and its flag and extracts nothing.
            File.WriteAllText(Path.Combine(dir, "resource_2.md5"), new string('0', 32));

            var end = RunUpdate(Path.Combine(dir, "resource_2.zip"));

            Assert.Equal(new KeyValuePair<string, bool>("md5", false), end);
            Assert.False(File.Exists(Path.Combine(dir, "resource_2.zip")));
            Assert.False(File.Exists(Path.Combine(dir, "resource_2.zip.flag")));
            Assert.False(File.Exists(Path.Combine(dir, "b.txt")));
        }

        [Fact]
        public void ZipArchiveWithEntryOutsideItsFolderIsRefused()
        {
            string dir = NewDir();
            string sub = Path.Combine(dir, "upd");
            Directory.CreateDirectory(sub);
            // The "../" entry would resolve into dir, outside sub. Decompress must return false
            // and write nothing there.
            File.WriteAllBytes(Path.Combine(sub, "evil.zip"), Zip("../outside.txt", "X"));

            Assert.False(CompressFact.Inst().Decompress(Path.Combine(sub, "evil.zip"), sub));
            Assert.False(File.Exists(Path.Combine(dir, "outside.txt")));
        }

        /// <summary>
        /// A 7z archive (LZMA) holding "upd/a.sql" and "b.txt".
        /// </summary>
        const string SevenZipArchive =
            "N3q8ryccAAS4nrI5NAAAAAAAAABSAAAAAAAAAHPNepsAKpQEik/ItLaLxxD5NztaEsZxT/xxmJdN1LcColM2vH05CSltV1JkdWeVygLh///ppaAAAQQGAAEJNAAHCwEAASMDAQEFXQAAAQAMKgAIDQIJIQoBFrAQmai06AUAAAUCESEAdQBwAGQALwBhAC4AcwBxAGwAAABiAC4AdAB4AHQAAAAAAA==";

        [Fact]
        public void SevenZipArchiveIsUnpackedFlat()
        {
            string dir = NewDir();
            string archive = Path.Combine(dir, "resource_3.7z");
            File.WriteAllBytes(archive, Convert.FromBase64String(SevenZipArchive));

            // A return of 1 means success. a.sql is found directly under dir even though it is
            // stored under upd/, so folders are dropped. A missing archive returns -1.
            Assert.Equal(1, lzma_Editor.doDecompress7zip(archive, dir, false, false));
            Assert.Equal("UPDATE version_info SET ver = 2;\n", File.ReadAllText(Path.Combine(dir, "a.sql")));
            Assert.Equal("hello 7z\n", File.ReadAllText(Path.Combine(dir, "b.txt")));
            Assert.Equal(-1, lzma_Editor.doDecompress7zip(Path.Combine(dir, "none.7z"), dir));
        }
    }
}
