/*
 * Holds one lead of the label-wise reply as fifteen read-only values, each with its own type
 * parameter, so the caller picks every field's type when it builds one. The constructor is the
 * only place the values are set, and the class has no other logic.
 */
namespace Fendelor.Connection
{
    /// <summary>
    /// One lead of the label-wise reply, its values in the order the reply is read.
    /// </summary>
    public class p<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>
    {
        /// <summary>
        /// Each argument is stored in the property of the same name; if two arguments of the same
        /// type are swapped, the code still compiles but the values land in the wrong properties.
        /// </summary>
        public p(T1 FirstName, T2 LastName, T3 CustomerId, T4 view_count, T5 Address, T6 LeadType, T7 save_count, T8 favcount, T9 helpcount, T10 Leadsourcename, T11 fld_price, T12 reg_datetime, T13 Duration, T14 On_Off_message, T15 LeadStatusId)
        {
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.CustomerId = CustomerId;
            this.view_count = view_count;
            this.Address = Address;
            this.LeadType = LeadType;
            this.save_count = save_count;
            this.favcount = favcount;
            this.helpcount = helpcount;
            this.Leadsourcename = Leadsourcename;
            this.fld_price = fld_price;
            this.reg_datetime = reg_datetime;
            this.Duration = Duration;
            this.On_Off_message = On_Off_message;
            this.LeadStatusId = LeadStatusId;
        }

        /// <summary>
        /// All properties are get-only, so an instance never changes once built; a different value
        /// needs a new instance.
        /// </summary>
        public T1 FirstName { get; }
        public T2 LastName { get; }
        public T3 CustomerId { get; }
        public T4 view_count { get; }
        public T5 Address { get; }
        public T6 LeadType { get; }
        public T7 save_count { get; }
        public T8 favcount { get; }
        public T9 helpcount { get; }
        public T10 Leadsourcename { get; }
        public T11 fld_price { get; }
        public T12 reg_datetime { get; }
        public T13 Duration { get; }
        public T14 On_Off_message { get; }
        public T15 LeadStatusId { get; }
    }
}
