public enum ServerURLType
{
    /// <summary>
    /// 登录服务器
    /// </summary>
    LOGIN_SERVER_URL = 0,
    /// <summary>
    /// 资源服务器
    /// </summary>
    RESOURCES_SERVER_URL,
    /// <summary>
    /// 公告服务器
    /// </summary>
    NOTICE_SERVER_URL,
    /// <summary>
    /// FB CDN 资源服务器
    /// </summary>
    FB_CDN_RESOURCE_URL,
    /// <summary>
    /// 日志服务器1
    /// </summary>
    LOG_SERVER_URL,
    /// <summary>
    /// 日志服务器2
    /// </summary>
    LOG_SERVER_URL_2,
    /// <summary>
    /// These take implicit values: PURCHASE_URL is 6, SHARE_URL 7, ECPM_URL 8. Inserting a member
    /// earlier renumbers them.
    /// </summary>
    PURCHASE_URL,

    SHARE_URL,
    ECPM_URL,
}
