namespace IDAL
{
    /// <summary>
    /// 数据访问类的标记接口
    /// </summary>
    public interface IDataAccess
    {
    }
}
