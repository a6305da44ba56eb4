/*
 * Drives calibration and verification of the frozen pressure from the UCV-117 2.00 window. The
 * shared helper first freezes pressure and then opens the requested calibration menu entry. Each
 * step returns false until its dialog, label or row count shows it can act. The calibration test
 * checks the curve read back from the device. The verification test saves a report through the
 * standard save dialog and parses its rows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.forms.UIUCV;
using Xunit;
using static Correctoras.Tests.Pantallas;

namespace Correctoras.Tests
{
    /// <summary>
    /// Calibración y verificación de la presión congelada desde la ventana UCV-117 2.00 (menú Calibración).
    /// </summary>
    public class CalibracionUCVTests
    {
        /// <summary>
        /// The helper waits until the window is free and the pressure curve has 5 points. It
        /// presses "Congelar Presión" when pressure is not frozen, and otherwise presses the given
        /// menu entry.
        /// </summary>
        private static bool presionCongelada(UIUCV_117_Ver02 w, string menu)
        {
            UCV_117 c = (UCV_117)w.Modelo;
            if (!libre(w) || c.CalibracionPresion.Items.Count != 5) return false;
            return pulsar(w, c.PresionCongelada ? menu : "Congelar Presión");
        }

        [Fact]
        public void CurvaDePresionCongeladaEscritaYLeidaDeVuelta()
        {
            float[] patrones = { 0.25f, 3f, 5.5f, 8f, 11.75f };
            ushort adc = 0;
            Calibracion leida = null;
            using (Equipo equipo = new Equipo("UCV-117 2.00"))
                mostrar(() => new UIUCV_117_Ver02(equipo.Puerto, Equipo.Clave, false),
                    w => presionCongelada(w, "Iniciar calibración"),
                    w => ((UCV_117)w.Modelo).PresionCongelada && presionCongelada(w, "Iniciar calibración"),
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Calibración de presión...");
                        // A "-----" label means the dialog has no ADC reading yet, so the step is
                        // retried.
                        if (d == null || control<Label>(d, "-----") != null) return false;     // aún sin lectura del ADC
                        Button asignar = control<Button>(d, "Asignar al punto");
                        ListView puntos = control<ListView>(d);
                        // The ADC value is captured once. All five points are assigned in this one
                        // pass while pressure is frozen, and each is expected to carry this value.
                        adc = ((UCV_117)w.Modelo).PresionAD;
                        for (int i = 0; i < patrones.Length; i++)
                        {
                            puntos.Items[i].Selected = true;
                            control<TextBox>(d).Text = patrones[i].ToString(CultureInfo.InvariantCulture);
                            asignar.PerformClick();
                        }
                        control<Button>(d, "Escribir calibración").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        Form d = dialogo(f => f.Text == "Calibración de presión...");
                        if (control<Label>(d, "Calibración escrita.") == null) return false;
                        control<Button>(d, "Cerrar").PerformClick();
                        leida = ((UCV_117)w.Modelo).CalibracionPresion;
                        // Point values are set to -1 so the last step can detect when the reread
                        // has arrived.
                        for (int i = 0; i < patrones.Length; i++) leida.setValor(i, -1f);
                        ((UCV_117)w.Modelo).leerCalibPresion();
                        return true;
                    },
                    w => libre(w) && leida.valor(0) != -1f);
            for (int i = 0; i < patrones.Length; i++)
            {
                Assert.Equal(patrones[i], leida.valor(i));
                Assert.Equal(adc, leida.adc(i));
            }
        }

        [Fact]
        public void VerificacionConDosPatronesGeneraElReporteConSusFilasYErrores()
        {
            // A GUID makes the report path unique in the temp folder. The file is deleted right
            // after it is read.
            string archivo = Path.Combine(Path.GetTempPath(), "verificacion-" + Guid.NewGuid().ToString("N") + ".txt");
            float[] patrones = { 2f, 8f };
            float medido = float.NaN, rango = float.NaN;
            Form d = null;
            // Pattern i is entered only when the list already holds i rows. The second pattern
            // therefore waits for the first verification's row.
            Func<int, bool> verificar = i =>
            {
                if (control<ListView>(d).Items.Count != i) return false;
                control<TextBox>(d).Text = patrones[i].ToString(CultureInfo.InvariantCulture);
                control<Button>(d, "Verificar").PerformClick();
                return true;
            };
            using (Equipo equipo = new Equipo("UCV-117 2.00"))
                mostrar(() => new UIUCV_117_Ver02(equipo.Puerto, Equipo.Clave, false),
                    w => presionCongelada(w, "Verificar calibración"),
                    w => ((UCV_117)w.Modelo).PresionCongelada && presionCongelada(w, "Verificar calibración"),
                    w => (d = dialogo(f => f.Text == "Verificación de presión...")) != null && !w.Modelo.Ocupada && verificar(0),
                    w => !w.Modelo.Ocupada && verificar(1),
                    w =>
                    {
                        if (control<ListView>(d).Items.Count != patrones.Length) return false;
                        UCV_117 c = (UCV_117)w.Modelo;
                        medido = c.PresionValor;
                        // Point 4's value serves as the range for the percent error in the report.
                        rango = c.CalibracionPresion.valor(4);
                        Button generar = control<Button>(d, "Generar Reporte");
                        // BeginInvoke defers the click. The modal save dialog it opens would
                        // otherwise block this step, and the next step could not run.
                        d.BeginInvoke(new MethodInvoker(generar.PerformClick));
                        return true;
                    },
                    w =>
                    {
                        Form guardar = dialogo(f => f.Text.StartsWith("Guardar reporte"));
                        if (guardar == null) return false;
                        // The report path is typed into the save dialog's combo box, found by its
                        // empty text, before pressing Save.
                        control<ComboBox>(guardar, "").Text = archivo;
                        control<Button>(guardar, "Save").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        // The confirmation message box is found by its form type name and closed.
                        Form mensaje = dialogo(f => f.GetType().Name == "MessageBoxForm");
                        if (mensaje == null) return false;
                        mensaje.Close();
                        return true;
                    },
                    w =>
                    {
                        control<Button>(d, "Cerrar").PerformClick();
                        return true;
                    });
            string[] lineas = File.ReadAllLines(archivo);
            File.Delete(archivo);
            foreach (float patron in patrones)
            {
                // The row for a pattern has exactly three space-separated fields, the first being
                // the pattern with 4 decimals, such as 2.0000. Single requires exactly one such
                // row.
                float[] fila = lineas.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .Where(p => p.Length == 3 && p[0] == patron.ToString("0.0000", CultureInfo.InvariantCulture))
                    .Select(p => p.Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray()).Single();
                Assert.InRange(fila[1] - medido, -0.001f, 0.001f);
                // The error column must equal (measured - pattern) / range × 100. For example,
                // measured 5, pattern 2 and range 12 give 25.
                Assert.InRange(fila[2] - (medido - patron) / rango * 100f, -0.001f, 0.001f);
            }
        }
    }
}
