/*
 * Shows goods stock by store in a grid, filtered by goods name and store name. The same query runs
 * once when the form loads and again on each Query click.
 */
using System;
using System.Windows.Forms;
using BLL;
using Model;

namespace SchoolMarket
{
    /// <summary>
    /// 商品库存查询（未登录也可使用）
    /// </summary>
    public partial class GoodsQueryFrm : Form
    {
        public GoodsQueryFrm()
        {
            InitializeComponent();
        }

        private void GoodsQueryFrm_Load(object sender, EventArgs e)
        {
            QueryData();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            QueryData();
        }

        private void QueryData()
        {
            BLL_GoodsInfoMgr bll = BLL_GoodsInfoMgr.GetInstance(MainFrm.currentDAL, MainFrm.DBAssemblyName, MainFrm.conStr);
            // Both filters are trimmed, so a box holding only spaces is sent as an empty string.
            // How empty filters match is decided inside GetGoodsStoreData.
            SM_GoodsStoreData sm = new SM_GoodsStoreData()
            {
                GoodsName = txtGoodsName.Text.Trim(),
                StoreName = txtStoreName.Text.Trim()
            };
            dgvData.DataSource = bll.GetGoodsStoreData(sm);
        }
    }
}
