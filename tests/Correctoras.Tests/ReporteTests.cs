/*
 * Checks the Reporte template engine and the reports built on it: placeholder substitution, list
 * rows, switched-off sections, Verificacion rows, the auditable configuration report of a UCV_117
 * 1.03 written to a file, and saving and loading a configuration file. Templates are rendered
 * through confeccionar, which collects each line raised by OnNuevaLinea.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Xunit;

namespace Correctoras.Tests
{
    public class ReporteTests
    {
        /// <summary>
        /// Subscribes before calling confeccionar so that every emitted line lands in the returned
        /// list in order; the report passed along with each line is ignored.
        /// </summary>
        private static List<string> confeccionar(Reporte r)
        {
            List<string> lineas = new List<string>();
            r.OnNuevaLinea += (linea, rep) => lineas.Add(linea);
            r.confeccionar();
            return lineas;
        }

        [Fact]
        public void PlantillaConVariablesListaYSeccionApagada()
        {
            // {equipo} takes the value set by cambiarValorVariable. Each agregarValor on
            // ALARMAS_ITEM yields one line whose ';'-separated fields fill .1 and .2. The eventos
            // block disappears with its inner line because imprimible switches it off.
            Reporte r = new Reporte("Equipo: {equipo}\n{ALARMAS_ITEM.1} - {ALARMAS_ITEM.2}\n{#eventos}\nEventos\n{/eventos}\nFin");
            r.cambiarValorVariable("equipo", "UCV-117");
            r.agregarValor("ALARMAS_ITEM", "01/02/2026;Presión alta");
            r.agregarValor("ALARMAS_ITEM", "02/02/2026;Batería baja");
            r.imprimible("eventos", false);

            Assert.Equal(new[] { "Equipo: UCV-117", "01/02/2026 - Presión alta", "02/02/2026 - Batería baja", "Fin" }, confeccionar(r));
            Assert.True(r.Finalizado);
        }

        [Fact]
        public void VerificacionConDosPuntosDaSusFilasYErrores()
        {
            Verificacion v = new Verificacion(DateTime.Now, "UCV-117", 2.0f, "Presión", "bar", 0f, 10f);
            v.agregarPuntoVerificacion(2f, 2.1f);
            v.agregarPuntoVerificacion(8f, 7.9f);

            List<string> lineas = confeccionar(v.obtenerReporte());

            // Each row is identified by its nominal and measured values printed with four
            // decimals, together with its expected error, which carries a sign when negative.
            Assert.Contains(lineas, l => l.Contains("2.0000") && l.Contains("2.1000") && l.Contains("1.0000"));
            Assert.Contains(lineas, l => l.Contains("8.0000") && l.Contains("7.9000") && l.Contains("-1.0000"));
        }

        [Fact]
        public void ReporteAuditableDeLaConfiguracionDeUCV117()
        {
            using (Equipo equipo = new Equipo("UCV-117 1.03"))
            {
                UCV_117 ucv = new UCV_117(equipo.Puerto, 9600, 8, Parity.None, StopBits.One, false);
                ucv.conectar(equipo.Puerto);
                try
                {
                    Equipo.Ejecutar(ucv, 1, () => ucv.login(Equipo.Clave));
                    Equipo.Ejecutar(ucv, 5, () => ucv.leerTodaConfiguracion());
                    string archivo = Path.GetTempFileName();

                    Reporte r = ucv.reporteAuditable();
                    r.Salida = new StreamWriter(archivo);
                    r.imprimible("configuracion", true);
                    ucv.confeccionarAuditable(r);

                    string texto = File.ReadAllText(archivo);
                    // Salida is back to null once confeccionarAuditable returns, and the file is
                    // only read after that call.
                    Assert.Null(r.Salida);
                    Assert.Contains(ucv.PresionAtmosferica.Dato + " bar", texto);
                    Assert.Contains("DISPLAY", texto);
                    // Only configuracion was enabled, so EVENTOS is absent. AUXILIAR is absent for
                    // this 1.03 model, unlike the UCV_117_Ver01 report in PresionAuxiliarTests.
                    Assert.DoesNotContain("EVENTOS", texto);
                    Assert.DoesNotContain("AUXILIAR", texto);
                }
                finally { ucv.desconectar(); }
            }
        }

        [Fact]
        public void ConfiguracionGuardadaYCargadaEnXmlYArchivoDeOtroModeloRechazado()
        {
            string archivo = Path.GetTempFileName();
            UCV_117 origen = new UCV_117("COM1", 9600, 8, Parity.None, StopBits.One, true);
            origen.PresionAtmosferica.Dato = 0.9875f;
            ((VariableSimple)origen.variable("Cálculo y Sistema", "ID", "Identificación")).Dato = "Planta \"A&B\"";
            Assert.Equal(ErrorConfiguracion.Ninguno, origen.GuardarConfiguracion(archivo));

            UCV_117 destino = new UCV_117("COM1", 9600, 8, Parity.None, StopBits.One, true);
            Assert.Equal(ErrorConfiguracion.Ninguno, destino.CargarConfiguracion(archivo));
            Assert.Equal(0.9875f, (float)destino.PresionAtmosferica.Dato);
            Assert.Equal("Planta \"A&B\"", destino.ID);

            // Overwriting the same file with a CFI_117 configuration must make loading into a
            // UCV_117 return an error other than Ninguno.
            new CFI_117("COM1", 9600, 8, Parity.None, StopBits.One, true).GuardarConfiguracion(archivo);
            Assert.NotEqual(ErrorConfiguracion.Ninguno, destino.CargarConfiguracion(archivo));
        }
    }
}
