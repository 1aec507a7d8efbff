/*
 * POSPAY reply; it adds no members, so only inherited DataBaseResponse fields are read.
 */
namespace PelvaLor.Data
{
    public class R_POSPAY : DataBaseResponse
    {
        public R_POSPAY(){}
    }
}
