using System.Globalization;
using TelviNix.Mobile;
using TelviNix.Mobile.Core.UnitOfMeasureConversion;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.Core.UnitOfMeasureConversion;

/// <summary>
/// Converting a measured value (pressure, temperature...) to another unit with the conversion
/// factors of the reference database.
/// </summary>
[Collection(AppHostCollection.Name)]
public class ConversionTests
{
    private const int Fahrenheit = 1, Celsius = 2, Bar = 10, Psi = 11, KiloPascal = 12;

    public ConversionTests(AppHost host)
    {
        host.Reset();
        host.Reference(c => c.InsertAll(new object[]
        {
            new UnitOfMeasureTypeTable { Id = 1, Name = "Pressure", ReferenceUnitOfMeasureId = Bar },
            new UnitOfMeasureTypeTable { Id = 2, Name = "Temperature", ReferenceUnitOfMeasureId = Celsius },
            new UnitOfMeasureTable { Id = Fahrenheit, Code = "F", TypeId = 2 },
            new UnitOfMeasureTable { Id = Celsius, Code = "C", TypeId = 2 },
            new UnitOfMeasureTable { Id = Bar, Code = "bar", TypeId = 1 },
            new UnitOfMeasureTable { Id = Psi, Code = "psi", TypeId = 1 },
            new UnitOfMeasureTable { Id = KiloPascal, Code = "kPa", TypeId = 1 },
            new UnitOfMeasureConversionFactorTable { Id = 1, UnitOfMeasureXId = Bar, UnitOfMeasureYId = Psi, XtoYFactor = 14.5m },
            new UnitOfMeasureConversionFactorTable { Id = 2, UnitOfMeasureXId = Bar, UnitOfMeasureYId = KiloPascal, XtoYFactor = 100m },
            new UnitOfMeasureConversionFactorTable { Id = 3, UnitOfMeasureXId = Fahrenheit, UnitOfMeasureYId = Celsius, ConverterType = typeof(FahrenheitCelsiusConverter).FullName }
        }));
    }

    [Theory]
    [InlineData(Psi, Psi, "12.345", true, "12.35")]
    [InlineData(Bar, Psi, "2.5", true, "36.25")]
    [InlineData(Psi, Bar, "30", true, "2.07")]
    [InlineData(Psi, KiloPascal, "20", true, "138.00")]
    [InlineData(Fahrenheit, Celsius, "100", true, "37.78")]
    [InlineData(Celsius, Fahrenheit, "37", true, "98.60")]
    [InlineData(Psi, Celsius, "20", false, "20")]
    [InlineData(0, Psi, "20", false, "20")]
    public void Measurement_IsConvertedStepByStepAndRoundedToTwoDecimals(int from, int to, string value, bool converted, string expected)
    {
        var service = IoC.Resolve<IUnitOfMeasureConverterService>();

        var wasConverted = service.TryConvert(from, to, decimal.Parse(value, CultureInfo.InvariantCulture), out var result);

        Assert.Equal(converted, wasConverted);
        Assert.Equal(decimal.Parse(expected, CultureInfo.InvariantCulture), result);
        Assert.Equal(result, service.ConvertValueToDifferentUnitOfMeasure(from, decimal.Parse(value, CultureInfo.InvariantCulture), to));
    }

    [Fact]
    public void Converter_RefusesAUnitOutsideItsPair()
    {
        var converter = IoC.Resolve<IUnitOfMeasureConverterFactory>().Create(Bar, Psi);

        Assert.Throws<ArgumentException>(() => converter.Convert(KiloPascal, 1m));
    }
}
