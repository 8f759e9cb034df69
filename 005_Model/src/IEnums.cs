/*
 * Enumerations for record operations, permission levels, login results, bill edit modes, base data
 * kinds and error flags, each with None as zero.
 */
#region


#endregion

namespace Model
{
    public enum Operation
    {
        None = 0,
        Insert,
        Update,
        Delete
    }

    public enum PermissionLevel
    {
        None = 0,
        Employee,
        Principal,
        Admin
    }

    public enum LoginReturnInfo
    {
        None = 0,
        Success,
        ErrorUserName,
        ErrorPsw
    }

    public enum BillOperation
    {
        None = 0,
        Add,
        Edit
    }

    public enum BaseDataType
    {
        None = 0,
        Seller,
        Goods,
        Store,
        Card
    }

    /// <summary>
    /// Apart from None, each value is a distinct power of two, so values can be combined bitwise;
    /// for example Telphone | Lack gives 8 + 32 = 40.
    /// </summary>
    public enum EnumError
    {
        None = 0,
        Other = 2,
        QQ = 4,
        Telphone = 8,
        email = 16,
        Lack = 32,
        Repeat = 64
    }
}
