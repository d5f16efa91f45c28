namespace TelviNix.Mobile.Core.Services.Dpy.Inputs;

/// <summary>
/// The receiver of a remission note, with the values in the form the DPY request takes them.
/// </summary>
public class Holder
{
    public Holder(string ruc, string legalName, string tradeName, string address, string houseNumber,
        string departmentCode, string departmentName, string districtCode, string districtName,
        string cityCode, string cityName, string phone, string mobile, string email, string customerCode,
        string tipoReceptor, string tipoContribuyenteReceptor, string tipoDocumentoReceptor,
        string countryCode, string operationType)
    {
        Ruc = ruc;
        LegalName = legalName;
        TradeName = tradeName;
        Address = address;
        HouseNumber = houseNumber;
        DepartmentCode = departmentCode;
        DepartmentName = departmentName;
        DistrictCode = districtCode;
        DistrictName = districtName;
        CityCode = cityCode;
        CityName = cityName;
        Phone = phone;
        Mobile = mobile;
        Email = email;
        CustomerCode = customerCode;
        TipoReceptor = tipoReceptor;
        TipoContribuyenteReceptor = tipoContribuyenteReceptor;
        TipoDocumentoReceptor = tipoDocumentoReceptor;
        CountryCode = countryCode;
        OperationType = operationType;
    }

    public string Ruc { get; }
    public string LegalName { get; }
    public string TradeName { get; }
    public string Address { get; }
    public string HouseNumber { get; }
    public string DepartmentCode { get; }
    public string DepartmentName { get; }
    public string DistrictCode { get; }
    public string DistrictName { get; }
    public string CityCode { get; }
    public string CityName { get; }
    public string Phone { get; }
    public string Mobile { get; }
    public string Email { get; }
    public string CustomerCode { get; }
    public string TipoReceptor { get; }
    public string TipoContribuyenteReceptor { get; }
    public string TipoDocumentoReceptor { get; }
    public string CountryCode { get; }
    public string OperationType { get; }
}
