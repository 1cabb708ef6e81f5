using System.Collections.Generic;
using System.Collections.Concurrent;
using UC.Common;
using UC.Common.Logging;
using Win.Communication.UDI;
using Align.Service.AlignTools;

namespace Align.Service
{
    /// <summary>
    /// This is the lifecycle contract for service components. AlignToolsService implements it
    /// together with IUdiServerService, and its Start and Stop each expect one matching call.
    /// </summary>
    public interface IAlignService
    {
        /// <summary>
        /// 启动服务
        /// </summary>
        void Start();

        /// <summary>
        /// 停止服务
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// UDI服务接口
    /// </summary>
    public interface IUdiServerService
    {
        /// <summary>
        /// 启动UDI通信服务
        /// </summary>
        void StartUdiCommunication();

        /// <summary>
        /// 停止UDI通信服务
        /// </summary>
        void StopUdiCommunication();

        /// <summary>
        /// 获取注册的API信息
        /// </summary>
        /// <returns>返回注册的API信息列表</returns>
        List<RegisterApiInfo> GetRegisterApis();

        /// <summary>
        /// 获取监控的API信息
        /// </summary>
        /// <returns>返回监控的API信息列表</returns>
        List<string> GetMonitorApis();
    }
}
