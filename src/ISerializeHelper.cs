using UnityEngine;

namespace FitIt2D
{
    /// <summary>
    /// 序列化管理器接口
    /// </summary>
    public interface ISerializeHelper
    {
        /// <summary>
        /// 保存
        /// </summary>
        /// <typeparam name="T">序列化类型, 必须可无参构造</typeparam>
        /// <param name="savePath">存储路径</param>
        /// <param name="saveName">存储文件名</param>
        /// <param name="param">要储存的类</param>
        bool TrySave<T>(string savePath, string saveName, T param) where T : new();
        
        /// <summary>
        /// 从Resources文件夹下 读取
        /// </summary>
        /// <param name="loadPath">资源路径, 一般为用"/", 但供R读取为空</param>
        /// <param name="param">返回的序列化实例</param>
        /// <returns>是否读取成功</returns>
        bool TryResourcesLoad<T>(string loadPath, out T param) where T : new();

        /// <summary>
        /// 读取
        /// </summary>
        /// <typeparam name="T">序列化类型, 必须可无参构造</typeparam>
        /// <param name="loadPath">读取路径</param>
        /// <param name="saveName">读取文件名</param>
        /// <param name="param">读取的类实例</param>
        /// <returns>是否读取成功</returns>
        bool TryLoad<T>(string loadPath, string saveName, out T param) where T : new();
    }
}
