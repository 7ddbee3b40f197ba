/*
 * Field-based form of the SearchList shape: address, building type, detail and price.
 */
namespace Fendelor.Model
{
    public class SearchListDetails
    {
        public string fld_address_details;
        public string fld_building_type;
        public string fld_building_detail;
        public string fld_price;
    }
}
