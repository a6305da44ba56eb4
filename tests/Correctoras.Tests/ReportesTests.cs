/*
 * Drives the auditable report dialog from the Reportes menu of each main window against an Equipo
 * for the given model and firmware, then checks sections of the written file. generar runs a
 * timer-driven sequence while the dialog is modal. seccion cuts a titled block out of the file
 * lines. eventosBajoSusEncabezados checks that event rows line up under their heading. One test
 * builds the CFI-103 dialog directly to check that its Generar button stays enabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms;
using Correctoras.src.forms.UICFI103;
using Correctoras.src.forms.UICFI117;
using Correctoras.src.forms.UIUCV;
using Xunit;
using static Correctoras.Tests.Pantallas;

namespace Correctoras.Tests
{
    /// <summary>
    /// Reporte auditable desde el menú Reportes de cada ventana: el diálogo (forms/UIUCV/UIReporteAuditable o
    /// forms/UICFI103/UIReporteAuditable) descarga lo marcado del equipo simulado y escribe el archivo.
    /// </summary>
    public class ReportesTests
    {
        /// <summary>
        /// Abre la ventana, elige Reportes → Reporte auditable..., marca en el diálogo los controles (nombre, valor),
        /// genera el reporte, acepta el aviso y cierra el diálogo. Devuelve el tipo del diálogo, el aviso y las líneas del archivo.
        /// </summary>
        private static string[] generar(string modelo, Func<string, UICorrectora> crear, out string dialogo, out string aviso,
            params object[] marcas)
        {
            // The temporary path goes into the dialog's output box, and the file is read and
            // deleted once the window has closed. tipo and mensaje carry results out of the
            // lambdas into the out parameters.
            string archivo = Path.GetTempFileName();
            string tipo = null, mensaje = null;
            conVentana(modelo, crear, w =>
            {
                // Menu items are matched by their text, with the & accelerator stripped from the
                // report item, so renaming either caption breaks every test here.
                ToolStripMenuItem reportes = w.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(m => m.Text == "&Reportes");
                ToolStripItem item = reportes.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.Replace("&", "") == "Reporte auditable...");
                Assert.True(reportes.Visible && reportes.Enabled && item.Enabled);

                // paso moves from 0 to 3: fill in and generate, close the message box, then close
                // the dialog. The steps sit in an if-else chain, so a tick advances at most one
                // step and each step waits at least one 200 ms tick.
                int paso = 0;
                Stopwatch reloj = Stopwatch.StartNew();
                Timer t = new Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    Form d = Pantallas.dialogo(f => f.GetType().Name == "UIReporteAuditable");
                    Form m = Pantallas.dialogo(f => f.GetType().Name == "MessageBoxForm");
                    if (paso == 0 && d != null)
                    {
                        tipo = d.GetType().FullName;
                        porNombre<Control>(d, "textboxSalida").Text = archivo;
                        // marcas holds name and value pairs applied in order. A CheckBox gets a
                        // bool; any other control is cast to NumericUpDown and gets the value as a
                        // decimal.
                        for (int i = 0; i < marcas.Length; i += 2)
                        {
                            Control c = porNombre<Control>(d, (string)marcas[i]);
                            if (c is CheckBox) ((CheckBox)c).Checked = (bool)marcas[i + 1];
                            else ((NumericUpDown)c).Value = Convert.ToDecimal(marcas[i + 1]);
                        }
                        porNombre<Button>(d, "botonGenerar").PerformClick();
                        paso = 1;
                    }
                    else if (paso == 1 && m != null)
                    {
                        // The message text comes from the private msgbox_text field when the
                        // message box form has one, otherwise from the form's Text.
                        System.Reflection.FieldInfo texto = m.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        mensaje = texto == null ? m.Text : (string)texto.GetValue(m);
                        m.Close();
                        paso = 2;
                    }
                    else if (paso == 2 && d != null && m == null)
                    {
                        // Closing waits until the message box is gone while the dialog is still
                        // open.
                        porNombre<Button>(d, "botonCerrar").PerformClick();
                        paso = 3;
                    }
                    // This block runs at step 3 or after 60 seconds. Disposing every other open
                    // form also ends the modal dialog, so PerformClick below returns even on
                    // timeout and the assert then reports the step reached.
                    if (paso == 3 || reloj.ElapsedMilliseconds > 60000)
                    {
                        t.Stop();
                        // Counting down keeps the indices valid while disposed forms leave
                        // Application.OpenForms.
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                            if (Application.OpenForms[i] != w) Application.OpenForms[i].Dispose();
                    }
                };
                t.Start();
                // The ticks run on the UI thread inside the modal loop started here, so the
                // handler can touch the dialog's controls directly.
                item.PerformClick();        // ShowDialog del diálogo: vuelve al cerrarlo
                t.Dispose();
                Assert.True(paso == 3, "el diálogo quedó en el paso " + paso);
                // Waits until the model is no longer busy before conVentana continues.
                esperar(() => !w.Modelo.Ocupada);
            });
            dialogo = tipo;
            aviso = mensaje;
            // Encoding.Default must match the encoding the report was written in; otherwise
            // accented titles such as HISTÓRICOS will not match in seccion.
            string[] lineas = File.ReadAllLines(archivo, Encoding.Default);
            File.Delete(archivo);
            return lineas;
        }

        /// <summary>Líneas de la sección con ese título (null si no está): desde la línea de guiones hasta la línea en blanco.</summary>
        private static List<string> seccion(string[] lineas, string titulo)
        {
            // The title line must equal the title with one leading space, exactly. Because of
            // that, HISTÓRICOS DIARIOS never matches HISTÓRICOS DIARIOS DE CROMATOGRAFÍA. The line
            // right after the title is skipped, and collection stops at a blank line, a line
            // starting with ===, or the end. For example, a title at index 4 starts collecting at
            // index 6.
            int i = Array.IndexOf(lineas, " " + titulo);
            if (i < 0) return null;
            List<string> r = new List<string>();
            for (i += 2; i < lineas.Length && lineas[i].Trim().Length > 0 && !lineas[i].StartsWith("==="); i++)
                r.Add(lineas[i]);
            return r;
        }

        /// <summary>Hay filas de EVENTOS y cada una lleva su tipo bajo el encabezado "Tipo de Evento".</summary>
        private static void eventosBajoSusEncabezados(string[] lineas)
        {
            List<string> eventos = seccion(lineas, "EVENTOS");
            Assert.True(eventos.Count >= 2, string.Join("\n", eventos));            // columnas y al menos un evento
            // The character offset of the Tipo de Evento heading in the column line is used to cut
            // every event row, so each type must start exactly under that heading.
            int tipo = eventos[0].IndexOf("Tipo de Evento");
            Assert.All(eventos.Skip(1), l => Assert.Matches("^(Cambio|Calibración|Sistema) ", l.Substring(tipo)));
        }

        [Fact]
        public void ReporteUCVConConfiguracionEventosYDosDiasDeDiarios()
        {
            string dialogo, aviso;
            string[] lineas = generar("UCV-117 2.00", p => new UIUCV_117_Ver02(p, Equipo.Clave, false), out dialogo, out aviso,
                "checkCorrectora", true, "checkEventos", true, "nupEventosPag", 1, "checkDiarios", true,
                "nupDiariosDesde", 0, "nupDiariosHasta", 1, "checkHorarios", false, "checkAlarmas", false);

            Assert.Equal(typeof(Correctoras.src.forms.UIUCV.UIReporteAuditable).FullName, dialogo);
            Assert.Equal("Reporte Generado", aviso);
            Assert.NotNull(seccion(lineas, "DISPLAY"));
            Assert.Contains(seccion(lineas, "CROMATOGRAFÍA"), l => l.StartsWith(" Metano") && l.Contains("95.032"));
            eventosBajoSusEncabezados(lineas);
            // nupDiariosDesde 0 and nupDiariosHasta 1 select two days, which gives the heading
            // line plus two rows.
            List<string> diarios = seccion(lineas, "HISTÓRICOS DIARIOS");
            Assert.Equal(3, diarios.Count);                                           // columnas y los dos días
            Assert.All(diarios.Skip(1), l => Assert.Equal(17, l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length)); // registro, fecha, hora y 14 valores
            Assert.Null(seccion(lineas, "ALARMAS"));
            Assert.Null(seccion(lineas, "HISTÓRICOS HORARIOS"));
        }

        [Fact]
        public void ReporteCFI117DesdeSuMenuConAlarmasEventosYSinConfiguracion()
        {
            string dialogo, aviso;
            string[] lineas = generar("CFI-117 3.1", p => new UICFI_117(p, Equipo.Clave, false), out dialogo, out aviso,
                "checkCorrectora", false, "checkAlarmas", true, "nupAlarmasPag", 1, "checkEventos", true, "nupEventosPag", 1,
                "checkDiarios", false, "checkHorarios", false);

            // CFI-117 gets the dialog from the UICFI103 namespace, not the UIUCV one.
            Assert.Equal(typeof(UICFI_103).Namespace + ".UIReporteAuditable", dialogo);
            Assert.Equal("Reporte Generado", aviso);
            // The identification line is expected even with checkCorrectora off, while
            // CROMATOGRAFÍA is not.
            Assert.Contains(lineas, l => l.StartsWith(" Identificación") && l.Contains("CFI-117 equipo"));
            Assert.True(seccion(lineas, "ALARMAS").Count >= 2);
            Assert.Null(seccion(lineas, "CROMATOGRAFÍA"));
            eventosBajoSusEncabezados(lineas);
        }

        [Fact]
        public void ReporteCFI103ConDosDiasDeCromatografia()
        {
            string dialogo, aviso;
            string[] lineas = generar("CFI-103 2.5", p => new UICFI_103(p, Equipo.Clave, false), out dialogo, out aviso,
                "checkCorrectora", true, "checkAlarmas", false, "checkEventos", true, "nupEventosPag", 1, "checkDiarios", false, "checkHorarios", false,
                "cromaHorarioCheck", false, "cromaDiarioCheck", true, "nupDiariosCromaDesde", 0, "nupDiariosCromaHasta", 1);

            Assert.Equal(typeof(UICFI_103).Namespace + ".UIReporteAuditable", dialogo);
            Assert.Equal("Reporte Generado", aviso);
            List<string> croma = seccion(lineas, "HISTÓRICOS DIARIOS DE CROMATOGRAFÍA");
            Assert.Equal(3, croma.Count);
            Assert.All(croma.Skip(1), l => Assert.Equal(15, l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length)); // registro, fecha, hora y 12 valores
            Assert.Null(seccion(lineas, "HISTÓRICOS HORARIOS DE CROMATOGRAFÍA"));
            // HISTÓRICOS DIARIOS is null because checkDiarios is off; the longer chromatography
            // title cannot match it, since seccion compares whole lines.
            Assert.Null(seccion(lineas, "HISTÓRICOS DIARIOS"));
            eventosBajoSusEncabezados(lineas);
        }

        [Fact]
        public void ReporteCFI103SoloDeCromatografiaSePuedeGenerar()
        {
            CFI_103 c = new CFI_103("COM1", 9600, 8, Parity.None, StopBits.One, true);
            // The dialog type is resolved by name through reflection and built with the CFI_103
            // model as its constructor argument, without opening a main window.
            using (Form d = (Form)Activator.CreateInstance(typeof(UICFI_103).Assembly.GetType(typeof(UICFI_103).Namespace + ".UIReporteAuditable"), c))
            {
                porNombre<Control>(d, "textboxSalida").Text = "reporte.txt";
                // Every box except cromaDiarioCheck is cleared, so Generar staying enabled shows
                // that daily chromatography alone counts as a selection.
                foreach (string marca in new[] { "checkCorrectora", "checkEventos", "checkAlarmas", "checkDiarios", "checkHorarios", "cromaHorarioCheck" })
                    porNombre<CheckBox>(d, marca).Checked = false;
                Assert.True(porNombre<Button>(d, "botonGenerar").Enabled);
            }
        }

        [Fact]
        public void ReporteUCV217TrasIniciarSesionConLaCalibracionDePresionAuxiliar()
        {
            string dialogo, aviso;
            string[] lineas = generar("UCV-217 1.00", p => new UIUCV_217(p, Equipo.Clave, false), out dialogo, out aviso,
                "checkCorrectora", true, "checkEventos", true, "nupEventosPag", 1, "checkDiarios", false, "checkHorarios", false,
                "checkAlarmas", false);

            Assert.Equal("Reporte Generado", aviso);
            // Five lines with bar units, matching the five calibration points checked in
            // PresionAuxiliarTests.
            Assert.Equal(5, seccion(lineas, "CALIBRACIÓN DE PRESIÓN AUXILIAR").Count(l => l.Contains(" bar ")));
        }
    }
}
