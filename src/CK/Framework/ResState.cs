namespace CK.Framework
{
    /// <summary>
    /// 图片加载状态
    /// </summary>
    public enum ResState
    {

        /// <summary>
        /// 错误
        /// </summary>
        ERROR = 0,

        /// <summary>
        /// 加载本地图片成功
        /// </summary>
        USE_LOCAL = 1,

        /// <summary>
        /// 加载下载的图片成功
        /// </summary>
        USE_DOWNLOADED = 2,

        /// <summary>
        /// 加载远程图片成功
        /// </summary>
        USE_REMOTE = 4,
    }
}
