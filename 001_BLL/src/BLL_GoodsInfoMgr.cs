/*
 * Business-layer access to goods stock data. It forwards a SM_GoodsStoreData search to a
 * data-layer object named DAL_GoodsInfoMgr, built by reflection.
 */
using System.Reflection;
using System.Data;

using Model;
using IDAL;

namespace BLL
{
    public class BLL_GoodsInfoMgr
    {
        private IDAL.IDAL_GoodsInfoMgr idal = null;

        private BLL_GoodsInfoMgr(Assembly assembly, string assemblyName, string conStr)
        {
            idal = IDAL.ObjectInstanceFactory.ObjectInstance<IDAL_GoodsInfoMgr>(assembly, assemblyName, "DAL_GoodsInfoMgr", conStr);
        }

        private static object syncObj = new object();

        private static BLL_GoodsInfoMgr m_Instance = null;

        /// <summary>
        /// Builds the shared instance on the first call only; the arguments of later calls are
        /// ignored.
        /// </summary>
        public static BLL_GoodsInfoMgr GetInstance(Assembly assembly, string assemblyName, string conStr)
        {
            lock (syncObj)
            {
                if (m_Instance == null)
                {
                    lock (syncObj)
                    {
                        m_Instance = new BLL_GoodsInfoMgr(assembly, assemblyName, conStr);
                    }
                }
            }
            return m_Instance;
        }

        /// <summary>
        /// Returns the data layer's table unchanged.
        /// </summary>
        public DataTable GetGoodsStoreData(SM_GoodsStoreData sm_GoodsStoreData)
        {
            return idal.GetGoodsStoreData(sm_GoodsStoreData);
        }
            
    }
}
