namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

/// <summary>
/// Custom info type ids grouped by the entity that holds the value; the trailing notes give the
/// SIFEN field each one feeds.
/// </summary>
public static class CustomInfoTypeIds
{
    public static class Dpy
    {
        public static class Holder
        {
            /// <summary>
            /// Ids do not run in sequence (388, 386, 396), so always use the names and never a
            /// range.
            /// </summary>
            public const int ReceiverTaxpayerType = 388; //Naturaleza Receptor (Name: dNatRec)
            public const int ReceiverContributorType = 386; //Tipo de Contribuyente (Name: iTiContRec)
            public const int ReceiverDocumentType = 396; //Tipo de documento del Receptor (Name: iTipIDRec)
            public const int ReceiverDepartmentCode = 397; //Código de Departamento Receptor (Name: cDepRec)
            public const int ReceiverDepartmentName = 398; //Nombre de Departamento Receptor (Name: dDesDepRec)
            public const int ReceiverDistrictCode = 399; //Código de Distrito Receptor (Name: cDisRec)
            public const int ReceiverDistrictName = 400; //Nombre de Distrito Receptor (Name: dDesDisRec)
            public const int ReceiverCityCode = 401; //Código de Ciudad Receptor (Name: cCiuRec)
            public const int ReceiverCityName = 402; //Nombre de Ciudad Receptor (Name: dDesCiuRec)
            public const int ReceiverAddress = 403; //Dirección Receptor (Name: dDirRec)
            public const int ReceiverHouseNumber = 404; //Número de Casa Receptor (Name: dNumCasRec)
            public const int ReceiverPhone = 405; //Número de Teléfono Receptor (Name: dTelRec)
            public const int ReceiverMobile = 406; //Número de Celular Receptor  (Name: dCelRec)
            public const int ReceiverEmail = 407; //e-mail Receptor (Name: dEmailRec)
            public const int ReceiverTradeName = 408; //Nombre de Fantasía Receptor (Name: dNomFanRec)
            public const int ReceiverCountryCode = 409;
            public const int ReceiverOperationType = 410;
            /// <summary>
            /// These two lie far outside the 386 to 410 block; a wrong id quietly reads another
            /// field.
            /// </summary>
            public const int CustomerCode = 359;
            public const int CustomerTaxId = 302;
        }

        public static class Truck
        {
            public const int VehicleType = 389;
            public const int VehicleBrand = 390;
            public const int CarrierAssignment = 391;
            public const int CarrierFiscalAddress = 392;
            /// <summary>
            /// At 361, LicensePlate sits outside the 389 to 392 run used by the other truck ids.
            /// </summary>
            public const int LicensePlate = 361;
        }

        public static class User
        {
            public const int DriverId = 393;
            public const int DriverAddress = 394;
            public const int DriverName = 395;
        }
    }
}
