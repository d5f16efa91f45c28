namespace TelviNix.Mobile.Core.Services.Dpy;

public static class DpyConstants
{
    /// <summary>
    /// Day first, 24-hour clock; HH, not hh, so afternoon hours print as 13 to 23.
    /// </summary>
    public const string DateFormat = "dd/MM/yyyy HH:mm:ss";

    public static class TransportType
    {
        /// <summary>
        /// Transporte a cargo de la empresa que elabora la remisión
        /// </summary>
        public const int Own = 1;

        /// <summary>
        /// Transporte a cargo de empresa distinta de la elaboradora
        /// </summary>
        public const int ThirdParty = 2;
    }

    public static class Carriers
    {
        /// <summary>
        /// Each carrier pairs a legal name with its RUC, and CarrierKey has one member per carrier.
        /// </summary>
        public const string NsaLegalName = "Example Freight Ltd";
        public const string NsaRuc = "80002577-6";

        public const string DraravoLegalName = "Sample Industrial Supply Ltd"; 
        public const string DraravoRuc = "80038118-1";
        public const string DraravoAlias = "SAMPLECO";
    }

    /// <summary>
    /// These codes are strings, unlike the int codes in TransportType and SifenDefaults.
    /// </summary>
    public static class OperationType
    {
        /// <summary>
        /// Venta de mercadería
        /// </summary>
        public const string B2B = "1";
    }

    public static class Documents
    {
        /// <summary>
        /// Document type code for the electronic remission note.
        /// </summary>
        public const string NotaRemisionElectronica = "7";
    }

    public static class ControlFlags
    {
        public const string EnviarYes = "y";
        public const string TipoProcesoIndividual = "individual";
    }

    public static class AssetData
    {
        public const string OwnerLabel = "Prop";
        public const string SerialLabel = "Ser";
        public const string BarcodeLabel = "CB";
        /// <summary>
        /// Fields are split by ';' inside a segment, and segments by '|'.
        /// </summary>
        public const char FieldSeparator = ';';        // ;
        public const char SegmentSeparator = '|';      // |
    }

    /// <summary>
    /// Fixed SIFEN field values; the code tables are in each summary.
    /// </summary>
    public static class SifenDefaults
    {
        /// <summary>
        /// País que origina el traslado de las mercaderías (Emisor)
        /// </summary>
        public const string CountryCode = "PRY";

        /// <summary>
        /// Tipo de monto del campo dTotOpe y dTotGralOpe
        /// </summary>
        public const string Currency = "PYG";

        /// <summary>
        /// Condición de entrega: DAP
        /// </summary>
        public const string DeliveryTerms = "DAP";

        /// <summary>
        /// Estimación de la distancia del recorrido desde el punto de partida hasta el punto de destino (Redondeado en Kilómetros)
        /// Nota: en caso de que se desconozca el dato, se debe registrar en el campo el valor 999
        /// </summary>
        public const int EstimatedDistanceKm = 999;

        /// <summary>
        /// Tipo de documento de identificación del transportista (persona jurídica o física), conductor o agente de tránsito:
        /// 1: Cédula paraguaya
        /// 2: Cédula extranjera
        /// 3: Pasaporte
        /// 4: Innominado
        /// </summary>
        public const int LicensePlateIdType = 2;

        /// <summary>
        /// Tipo de transportamiento:
        /// 1: transportamiento por vía terrestre
        /// </summary>
        public const int LandTransportMode = 1;

        /// <summary>
        /// Identificador de responsable de costo del flete:
        /// 1: Emisor de la factura electrónica (quien emite la factura por la prestación del servicio principal)
        /// 2: Receptor de la factura electrónica
        /// 4: Tercero que no es emisor ni receptor de la factura electrónica
        /// </summary>
        public const int InvoiceEmitterRespEmi = 1;
        /// <summary>
        /// Same value as InvoiceEmitterRespEmi: code 1, the invoice emitter, from the list above.
        /// </summary>
        public const int InvoiceEmitterRespFlete = 1;

        /// <summary>
        /// Duración del traslado en horas
        /// </summary>
        public const int TransferDurationHours = 4;

        /// <summary>
        /// Indicación de la Naturaleza del Transportista (Si es Contribuyente - C o No Contribuyente - NC)
        /// </summary>
        public const int NationalCarrierNature = 1;
    }
}
