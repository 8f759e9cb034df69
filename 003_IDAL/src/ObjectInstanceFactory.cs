/*
 * Loads a data-layer assembly from a file and creates a named type from it as T, so the data layer
 * can be switched by changing the path and names.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;

namespace IDAL
{
    /// <summary>
    /// 
    /// 模块名称：工厂模块  
    /// 功能描述：提供一个简单的工厂类，辅助底层根据动态链接库动态载入对象，方便切换数据层实现
    /// 
    /// </summary>

    public static class ObjectInstanceFactory// 工厂类需要声明为static，同时内部函数必须声明为static
    {
        // 获取程序集
        public static Assembly GetAssemblyByName(string DBAssemblyName)
        {

            return Assembly.LoadFile(DBAssemblyName);// 动态加载程序集
        }

        // 使用泛型方法+反射机制，创建类的实例
        public static T ObjectInstance<T>(Assembly assembly, string assemblyName, string typeName, string conStr) where T : class
        {
            // For example, "DAL" and "DAL_UserMgr" give "DAL.DAL_UserMgr", so the type's namespace
            // must equal assemblyName.
            Type type = assembly.GetType(string.Format("{0}.{1}", assemblyName, typeName));// 根据动态指定的程序集:程序集名称和需要创建的类型名称，获取类型

            // The type needs a constructor that takes one string, conStr.
            return (T)Activator.CreateInstance(type, conStr);// 创建类型对应的一个实例（类的instance），并要求切换数据层同样的构造函数
        }

    }
}
