/*
 * Exercises the auxiliary pressure features of UCV_117_Ver01 against an Equipo built for "UCV-117
 * 1.05": the calibration curve, zero and span, freezing and unfreezing, and the auxiliary value in
 * the instantaneous group and the auditable report. Every test runs inside conUCV105, which
 * connects and logs in before the test body and disconnects afterwards.
 */
using System.IO;
using System.IO.Ports;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;
using Xunit;

namespace Correctoras.Tests
{
    public class PresionAuxiliarTests
    {
        /// <summary>
        /// Connects at 9600 baud, 8 data bits, no parity and one stop bit on the Equipo port, and
        /// logs in with Equipo.Clave under number 1. The finally disconnects even when an assertion
        /// fails, before the using block disposes the Equipo.
        /// </summary>
        private static void conUCV105(System.Action<UCV_117_Ver01> prueba)
        {
            using (Equipo equipo = new Equipo("UCV-117 1.05"))
            {
                UCV_117_Ver01 ucv = new UCV_117_Ver01(equipo.Puerto, 9600, 8, Parity.None, StopBits.One, false);
                ucv.conectar(equipo.Puerto);
                try
                {
                    Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave));
                    prueba(ucv);
                }
                finally { ucv.desconectar(); }
            }
        }

        [Fact]
        public void LeeLaCalibracionYEscribeCeroYSpan()
        {
            conUCV105(ucv =>
            {
                Equipo.Ejecutar(ucv, 0x1B);
                Calibracion curva = ucv.CalibracionPresionAux;
                // The curve must have five points, and both value and ADC must rise from the first
                // point to the last.
                Assert.Equal(5, curva.Items.Count);
                Assert.True(curva.valor(4) > curva.valor(0));
                Assert.True(curva.adc(4) > curva.adc(0));

                VariableSimple cero = ucv.variableSimple("Presión Auxiliar", "Cero y span", "Cero");
                VariableSimple span = ucv.variableSimple("Presión Auxiliar", "Cero y span", "Span");
                cero.Dato = 0.25f;
                span.Dato = 12.5f;
                Equipo.Ejecutar(ucv, 0x1E);
                // Zeroing both values between the 0x1E run and the 0x1F run means the final
                // asserts pass only if 0.25 and 12.5 come back through the 0x1F run.
                cero.Dato = 0f;
                span.Dato = 0f;
                Equipo.Ejecutar(ucv, 0x1F);

                Assert.Equal(0.25f, (float)cero.Dato);
                Assert.Equal(12.5f, (float)span.Dato);
            });
        }

        [Fact]
        public void CongelarYDescongelarLaPresionAuxiliar()
        {
            conUCV105(ucv =>
            {
                Equipo.Ejecutar(ucv, 0x18, () => ucv.congelarPresionAux());
                Assert.True(ucv.PresionAuxCongelada);
                Equipo.Ejecutar(ucv, 0x19, () => ucv.descongelarPresionAux());
                Assert.False(ucv.PresionAuxCongelada);
            });
        }

        [Fact]
        public void InstantaneosYReporteMuestranLaPresionAuxiliar()
        {
            conUCV105(ucv =>
            {
                Equipo.Ejecutar(ucv, 0x1B, () => ucv.leerTodaConfiguracion());
                Assert.Equal(ucv.PresionAuxValor, ucv.variableSimple("Actuales", "Instantáneos", "Presión auxiliar").Dato);

                string archivo = Path.GetTempFileName();
                Reporte r = ucv.reporteAuditable();
                r.Salida = new StreamWriter(archivo);
                // Only the configuracion section is enabled, and the title is searched for with
                // the single leading space that section titles carry.
                r.imprimible("configuracion", true);
                ucv.confeccionarAuditable(r);
                Assert.Contains(" CALIBRACIÓN DE PRESIÓN AUXILIAR", File.ReadAllText(archivo));
                File.Delete(archivo);
            });
        }
    }
}
