using ZensaRix.Res;
using ZensaRix.Util;
using System.Collections.Generic;


namespace ZensaRix.Res
{
    /// <summary>
    /// Completion callback for one download: succ is false on failure, and errorCode then carries
    /// the reason; data is passed back to the caller unchanged.
    /// </summary>
    public delegate void Void_Bool_Object_String(bool succ, object data, string errorCode);

    /// <summary>
    /// 下载单个文件
    /// </summary>
    public interface IDownloader
    {
        /// <summary>
        /// 文件地址
        /// </summary>
        string url { get; set; }

        /// <summary>
        /// 已下载长度（需要是断点续传）
        /// </summary>
        int downLoadedLength { get; set; }

        /// <summary>
        /// 下载完成
        /// </summary>
        Void_Bool_Object_String finCB { get; set; }

        /// <summary>
        /// 当下载块完成
        /// </summary>
        Void_ByteArray_Int_Object downBytesCB { get; set; }

        /// <summary>
        /// 下载超时
        /// </summary>
        Void_IDownloader_Object timeoutCB { get; set; }

        /// <summary>
        /// 用户数据
        /// </summary>
        object userData { get; set; }

        /// <summary>
        /// 开始下载
        /// </summary>
        void Start(int offsetBytes = 0);

        /// <summary>
        /// 停止下载
        /// </summary>
        void Shutdown();

        /// <summary>
        /// 克隆一个下载器
        /// </summary>
        IDownloader Clone();

        /// <summary>
        /// 销毁
        /// </summary>
        void Destroy();
    }


    /// <summary>
    /// Delivers downloaded chunks as a list of byte arrays; n is a count reported with them, and
    /// data is the downloader's user data.
    /// </summary>
    public delegate void Void_ByteArray_Int_Object(List<byte[]> bytes, int n, object data);
    /// <summary>
    /// Fired on timeout with the downloader itself, so the handler can shut it down, clone it, or
    /// restart it from an offset.
    /// </summary>
    public delegate void Void_IDownloader_Object(IDownloader loader, object data);


    /// <summary>
    /// Updates resources from remote lists added with AddUpdRes before Start; the callbacks report
    /// the finished item, download progress and speed.
    /// </summary>
    public interface IResUpdater
    {
        void Init();

        /// <summary>
        /// 更新资源
        /// </summary>
        void Start(Void_String_String updFinCB = null, Void_String_Int downCB = null, Void_Int speedCB = null);

        /// <summary>
        /// 停止更新
        /// </summary>
        void Shutdown();

        /// <summary>
        /// 添加更新列表
        /// </summary>
        void AddUpdRes(string[] url, string savePath);
    }


    /// <summary>
    /// Loading entry point. The async calls report back by calling methodName on target, and
    /// useLocal picks local bundles over remote ones.
    /// </summary>
    public interface IRes
    {
        void Start();

        void ShutDown();
        /// <summary>
        /// 同步加载 
        /// 暂时只支持本地加载
        /// </summary>
        AssetRef LoadAssetImmediately(string name, bool useLocal = true);

        /// <summary>
        /// 异步加载
        /// </summary>
        void LoadAssetAsync(string name, object target, string methodName, bool useLocal = true, ELoadAsyncChannel channel = ELoadAsyncChannel.eChannel1);

        /// <summary>
        /// 异步加载,完成后切换
        /// </summary>
        void LoadSceneAsync(string name, object target, string methodName, bool useLocal = true);

        /// <summary>
        /// 异步加载,完成不切换
        /// </summary>
        void LoadSceneAdditiveAsync(string name, object target, string methodName, bool useLocal = true);

        /// <summary>
        /// 同步加载
        /// </summary>
        void LoadSceneAdditive(string name);

        /// <summary>
        /// 释放场景bundle
        /// </summary>
        void ReleaseSceneBundle(string name);

        /// <summary>
        /// forceRemote skips any local copy of the file.
        /// </summary>
        void LoadWWWFile(string name, object target, string methodName, bool forceRemote = false);

        void Update();

        /// <summary>
        /// 进行一次Gc
        /// 清除不用的资源
        /// 释放引擎缓存
        /// </summary>
        void GC();

        /// <summary>
        /// 获取资源路径
        /// </summary>
        string GetResPath(EResPathType type);

        /// <summary>
        /// 拷贝文件到可写目录
        /// </summary>
        bool CpyFile(EResPathType srcType, string srcPath, string desPath, Void_String finCB);

        string[] ReadTxtFile(EResPathType srcType, string srcPath);

        void WriteDownFinishFile(string name);

        /// <summary>
        /// limit bounds how long the search for name runs before methodName on target is called.
        /// </summary>
        void FindUntil(string name, object target, float limit, string methodName);

        void LoadDbt(string dbtName, object target, string methodName);
    }
}
