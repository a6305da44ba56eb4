/*
 * Checks FabricaUnidades conversions between temperature, pressure, volume and flow units, values
 * that must pass through unchanged, and a VariableSimple shown in one unit while stored in its
 * base unit.
 */
using System;
using Correctoras.src.core;
using Correctoras.src.core.Unidades;
using Xunit;

namespace Correctoras.Tests
{
    public class UnidadesTests
    {
        [Fact]
        public void TemperaturaEsAfinYConservaElTipo()
        {
            Assert.Equal(212f, (float)FabricaUnidades.Convertir(new Celcius(), new Fahrenheit(), 100f), 0.01f);
            Assert.Equal(-40f, (float)FabricaUnidades.Convertir(new Fahrenheit(), new Celcius(), -40f), 0.01f);
            // -10 ºC is -10 × 1.8 + 32 = 14 ºF. Casting the result to int shows that an int input
            // comes back as an int.
            Assert.Equal(14, (int)FabricaUnidades.Convertir(new Celcius(), new Fahrenheit(), -10));
        }

        [Fact]
        public void PresionVolumenYCaudal()
        {
            Assert.Equal((ushort)200, (ushort)FabricaUnidades.Convertir(new Bar(), new Kpa(), (ushort)2));
            Assert.Equal(14.5038f, (float)FabricaUnidades.Convertir(new Bar(), new Psi(), 1f), 0.01f);
            Assert.Equal(35.3147f, (float)FabricaUnidades.Convertir(new Metro3(), new Pie3(), 1f), 0.01f);
            Unidad m3h = new UnidadCociente(new Metro3(), new Horas());
            // Crear rebuilds the m³/h quotient from the given temperature, pressure and volume
            // units, so m³ becomes pie³ while hours stay. 10 m³/h × 35.3147 gives 353.147 pie³/h.
            Unidad pie3h = FabricaUnidades.Crear(m3h, new Celcius(), new Bar(), new Pie3());
            Assert.Equal("pie³/h", pie3h.FormaCorta);
            Assert.Equal(353.147f, (float)FabricaUnidades.Convertir(m3h, pie3h, 10f), 0.01f);
        }

        [Fact]
        public void ValoresSinMagnitudPasanSinCambio()
        {
            DateTime hoy = DateTime.Today;
            // A DateTime value, a Bar to Celcius pair and a NoUnidad source each come back exactly
            // as given.
            Assert.Equal(hoy, FabricaUnidades.Convertir(new Celcius(), new Fahrenheit(), hoy));
            Assert.Equal(5f, FabricaUnidades.Convertir(new Bar(), new Celcius(), 5f));
            Assert.Equal(5f, FabricaUnidades.Convertir(new NoUnidad(), new Psi(), 5f));
            Assert.Equal("%", FabricaUnidades.obtenerUnidad("%").ToString());
        }

        [Fact]
        public void VariableSimpleSeMuestraEnOtraUnidadYSeEscribeEnLaBase()
        {
            Grupo g = new Grupo("Condiciones Base", new Facilidad("Configuración"));
            VariableSimple presion = new VariableSimple("Presión", true, g, "bar", 0f);
            presion.cambiarUnidades("ºC", "psi", "m³");
            // The assignment is taken in the base unit, bar, and read back in psi as 2 × 14.5038 =
            // 29.0075, while ToByteArray still carries 2 as a float.
            presion.Dato = 2f;

            Assert.Equal("psi", presion.Unidad);
            Assert.Equal(29.0075f, (float)presion.Dato, 0.01f);
            Assert.Equal(2f, BitConverter.ToSingle(presion.ToByteArray(), 0), 0.01f);
        }
    }
}
