/*
 * Downloads a batch of files, checks them against sidecar .md5 files and extracts any .7z or .zip
 * archives, reporting through a single completion callback. Targets are queued with AddDownloadURL
 * before Start, which chains the three stages. Each stage runs only if the previous one succeeded,
 * and completedHandler receives the name of the stage that ended the chain ("down", "md5" or
 * "unzip") and whether it succeeded. Downloads resume from the size of a partly written file and
 * mark finished files with a .flag file so later runs skip them. A timer reports the bytes
 * received per second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using ZensaRix.Res;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
	/// <summary>
	/// 文件下载管理器
	/// 文件下载、解压缩、md5校验
	/// </summary>
	public class DownMgr
	{
		/// <summary>
		/// Per-target state; StartDownload may complete resFilePath with the uri's file name.
		/// </summary>
		class DownLoadData
		{
			public string uri;//file path in net
			public string resFilePath;		//file cache path in local
			public string md5Hash;
            public bool isFinish;
            public bool isNeedMD5Hash = true;

            /// <summary>
            /// Sidecar digest path beside the file, with the extension replaced by .md5; e.g.
            /// dir/a.zip gives dir/a.md5. It is empty when either the directory or the base name is
            /// empty.
            /// </summary>
            public string resMd5Path
            {
                get
                {
                    string folder = Path.GetDirectoryName(resFilePath);
                    string name = Path.GetFileNameWithoutExtension(resFilePath);
                    if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(name))
                    {
                        return string.Empty;
                    }
                    return folder + "/" + name + (name.EndsWith(".md5") ? string.Empty : ".md5");
                }
            }

            /// <summary>
            /// Marker written once a download completes; while it exists, StartDownload skips the
            /// file.
            /// </summary>
            public string resFlagPath
            {
                get
                {
                    return resFilePath + ".flag";
                }
            }
		}

		List<IDownloader> downer = new List<IDownloader>();
		List<DownLoadData> mDownLoadDataList = new List<DownLoadData>();

		Void_StringBool downAllDoneCB;
		Void_Bool unzipAllDoneCB;

		Void_String_Bool_String completedHandler;

		Void_String_Int downingHandler;
		Void_Int speedHandler;

		/// <summary>
		/// Counts successful downloads, including those skipped through an existing flag file;
		/// reaching the target count triggers OnDownAllDone.
		/// </summary>
		int downFinCount = 0;
		/// <summary>
		/// Bytes appended since the last timer tick; SpeedTimer reports this value and resets it.
		/// </summary>
		int bytesPerSec = 0;
		Timer downSpeedTimer;

		// 添加一个下载目标
		public void AddDownloadURL(string uri, string destpath, bool isNeedMD5Hash = false, bool isFinish = false)
		{
			DownLoadData data = new DownLoadData();
			data.uri = uri;
			data.resFilePath = destpath;
            data.isFinish = isFinish;
            data.isNeedMD5Hash = isNeedMD5Hash;
			mDownLoadDataList.Add(data);
		}


		public void Shutdown()
		{
			mDownLoadDataList.Clear();
			downAllDoneCB = null;
			unzipAllDoneCB = null;
			completedHandler = null;
			downingHandler = null;
			speedHandler = null;
			downFinCount = 0;
			downer.Clear();
			mDownLoadDataList.Clear();
			bytesPerSec = 0;
			if (downSpeedTimer != null)
			{
				downSpeedTimer.Dispose();
			}
			downSpeedTimer = null;
		}

		public void SetDowningHandler(Void_String_Int handler)
		{
			downingHandler = handler;
		}

		public void SetSpeedHandler(Void_Int handler)
		{
			speedHandler = handler;
		}

		public void Start(Void_String_Bool_String finCB)
		{
			completedHandler = finCB;
			StartDownload((errorCode, succ_down) =>
			{
				if (!succ_down)
				{
					// A download failure passes on the downloader's error code; the md5 and unzip
					// stages report an empty code.
					OnAllComlete("down", succ_down, errorCode);					
				}
				else
				{
					StartMd5Check((succ_md5) =>
					{
						if (!succ_md5)
						{
							OnAllComlete("md5", succ_md5, string.Empty);
						}
						else
						{
							StartUnzip((succ_unzip) =>
							{
								OnAllComlete("unzip", succ_unzip, string.Empty);
							});
						}
					});
				}
			});
		}

		private void OnAllComlete(string step, bool succ, string errorCode)
		{
			if (completedHandler != null)
			{
				completedHandler(step, succ, errorCode);
			}
		}

		// 开始下载
		private void StartDownload(Void_StringBool finCB)
		{
			downAllDoneCB = finCB;

			IDownloader downLoader = null;
			DownLoadData data = null;
			for (int i = 0, len = mDownLoadDataList.Count; i < len; i++)
			{
				data = mDownLoadDataList[i];
				string filepath = data.resFilePath;
				// A destination ending in a separator is treated as a folder and gets the uri's
				// file name appended; e.g. folder cache/ with a uri ending in a.zip gives
				// cache/a.zip.
				if (Path.GetFileName(filepath) == string.Empty)
				{
					filepath = data.resFilePath + Path.GetFileName(data.uri);
					data.resFilePath = filepath;
				}
				// Completed in an earlier run, so it counts as done without starting a downloader.
				if (File.Exists(filepath + ".flag"))
				{
					DownOneFinCB(true, data, string.Empty);
					continue;
				}
				// Resume offset: bytes already on disk are kept because DownBytesCB appends; e.g.
				// a 4096-byte partial file restarts at byte 4096.
				int from_pos = 0;
				if (File.Exists(filepath))
				{
					FileInfo info = new FileInfo(filepath);
					from_pos = (int)info.Length;
				}
				downer.Add(downLoader = IDownloaderFact.Create());
				downLoader.url = data.uri;
				downLoader.finCB = DownOneFinCB;
                downLoader.downBytesCB = DownBytesCB;
                downLoader.userData = data;
				downLoader.Start(from_pos);
			}

            // Fires immediately and then every 1000 ms, each time reporting the bytes counted
            // since the previous tick.
            downSpeedTimer = new Timer(SpeedTimer, null, 0, 1000);
		}

        /// <summary>
        /// Opens the file in append mode for each batch, so data lands after any resumed content;
        /// the speed counter uses len, not the summed array lengths.
        /// </summary>
        private void DownBytesCB(List<byte[]> bytes, int len, object userData)
        {
            DownLoadData data = (DownLoadData)userData;
            using (FileStream fs = new FileStream(data.resFilePath, FileMode.Append))
            {
                for (int i = 0; i < bytes.Count; i++)
                {
                    fs.Write(bytes[i], 0, bytes[i].Length);
                }
            }
            bytesPerSec += len;
        }

		/// <summary>
		/// A single failure ends the whole download stage with that error code. A success writes
		/// the flag file and reports progress, and the last success triggers completion.
		/// downingHandler is called without a check, so SetDowningHandler has to be called before
		/// Start.
		/// </summary>
		private void DownOneFinCB(bool succ, object userData, string errorCode)
		{
			if (succ)
			{
				DownLoadData data = (DownLoadData)userData;
                if (succ)
				{
					File.WriteAllText(data.resFilePath + ".flag", string.Empty);
					downFinCount++;
				}
				Logger.LogMsg("DownOneFinCB " + Path.GetFileName(data.uri) + " succ=" + succ + downFinCount + "/" + mDownLoadDataList.Count);
				downingHandler("down", mDownLoadDataList.Count);
				if (downFinCount >= mDownLoadDataList.Count)
				{
					OnDownAllDone(true, string.Empty);
				}
			}
			else
			{
				OnDownAllDone(false, errorCode);
			}
		}

        private void SpeedTimer(object state)
        {
            this.speedHandler(this.bytesPerSec);
            this.bytesPerSec = 0;
        }

		/// <summary>
		/// Destroys every downloader and stops the speed timer before handing the result to the
		/// stage callback set by StartDownload.
		/// </summary>
		private void OnDownAllDone(bool succ, string errorCode)
		{
			Logger.LogMsg("OnDownAllDone  succ=" + succ);
			if (downer != null)
			{
				for (int i = 0, len = downer.Count; i < len; i++)
				{
					if (downer[i] != null)
						downer[i].Destroy();
				}
				downer.Clear();
			}
            if (downSpeedTimer != null)
            {
                downSpeedTimer.Dispose();
            }
			if (downAllDoneCB != null)
			{
				downAllDoneCB(errorCode, succ);
			}
		}

		// 开始md5校验
		private void StartMd5Check(Void_Bool finCB)
		{
			Logger.LogMsg("StartMd5Check ");
			bool isAllCorrect = true;
			DownLoadData data = null;
			for (int i = 0, len = mDownLoadDataList.Count; i < len; i++)
			{
				data = mDownLoadDataList[i];
                // Sidecar .md5 targets are skipped here; other files are checked against them.
                if (data.resFilePath.EndsWith(".md5"))
                {
                    continue;
                }
				// A mismatching file loses both its data and its flag, so the next run downloads
				// it from scratch rather than resuming.
				if (CheckMd5OneFile(data) == false)
				{
					Logger.LogWarning("error! md5 failed! delete file=" + Path.GetFileName(data.resFilePath));
					isAllCorrect = false;
					File.Delete(data.resFilePath);
                    File.Delete(data.resFlagPath);
				}
			}
			if (finCB != null)
			{
				finCB(isAllCorrect);
			}
		}

		/// <summary>
		/// Compares a lowercase hex digest with the trimmed, lowercased contents of the sidecar
		/// file. When isNeedMD5Hash is false, a preset md5Hash is used, else the digest is computed;
		/// any exception counts as a mismatch.
		/// </summary>
		private bool CheckMd5OneFile(DownLoadData data)
		{
			try
			{
				MD5 md5 = MD5.Create();
				byte[] by = File.ReadAllBytes(data.resFilePath);
                // A null preset digest is also computed, so hashing is skipped only when md5Hash
                // is non-null and isNeedMD5Hash is false.
                if (data.isNeedMD5Hash || data.md5Hash == null)
                {
                    byte[] hash = md5.ComputeHash(by);
                    data.md5Hash = BitConverter.ToString(hash);
                    data.md5Hash = data.md5Hash.Replace("-", string.Empty);
                    data.md5Hash = data.md5Hash.ToLower();
                }
				string fileMd5 = File.ReadAllText(data.resMd5Path);
				// The sidecar text is trimmed of CR, LF and spaces, so a trailing newline still
				// matches.
				fileMd5 = fileMd5.Trim(new char[] { '\r', ' ', '\n' }).ToLower();
				return data.md5Hash.Equals(fileMd5);
			}
			catch (Exception e)
			{
				Logger.LogWarning("error! check md5 failed! file=" + data.resFilePath + "\nMessage: " + e.Message + "\n" + e.StackTrace);
			}
			return false;
		}

		private void StartUnzip(Void_Bool finCB)
		{
			Logger.LogMsg("StartUnzip ");
			unzipAllDoneCB = finCB;
			DownLoadData data = null;
			int unzipCount = 0;
			bool succ = true;
			for (int i = 0, len = mDownLoadDataList.Count; i < len; i++)
			{
				data = mDownLoadDataList[i];
				if (!IsCompressFile(data.resFilePath))
				{
					continue;
				}
				bool isSucc = UnzipOneFile(data);
                // Once any archive fails, succ stays false, but the remaining archives are still
                // extracted and counted.
                if (succ)
				{
					succ = isSucc;
				}
				unzipCount++;
				downingHandler("decompress", mDownLoadDataList.Count);
			}
			if (unzipAllDoneCB != null)
			{
				unzipAllDoneCB(succ);
			}
		}

		private bool UnzipOneFile(DownLoadData data)
		{
			// Extracts into the archive's own folder.
			return CompressFact.Inst().Decompress(data.resFilePath, Path.GetDirectoryName(data.resFilePath));
		}

		/// <summary>
		/// Matches the extension case-insensitively; only .7z and .zip count as archives.
		/// </summary>
		private bool IsCompressFile(string path)
		{
			bool isCompressFile = false;
			string ext = Path.GetExtension(path).ToLower();
			switch (ext)
			{
				case ".7z":
				case ".zip":
					{
						isCompressFile = true;
						break;
					}
				default:
					break;
			}
			return isCompressFile;
		}
	}
}
