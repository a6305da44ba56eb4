/*
 * Downloads daily and hourly historical records from a UCV-117 2.00 window against the simulated
 * device, checking date filtering, cancellation from the dialog and from the tree, and the
 * pointers the device keeps. conVentana waits until the window is logged in and has both
 * last-record pointer dates, then runs the test. descargar clicks "Descargar" in the tree and
 * drives the dialog from a WinForms timer while it pumps messages, waiting on
 * OnFinDescargaHistorico. Everything runs on the test thread, so every wait calls
 * Application.DoEvents.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelUCV;
using Correctoras.src.forms.UIUCV;
using Xunit;

namespace Correctoras.Tests
{
    /// <summary>
    /// Descarga de históricos diarios y horarios desde la ventana 2.00: "Descargar" en el árbol abre
    /// UIHistDiariosVer02 / UIHistHorariosVer02, que luego muestra la descarga (fn 74/42/10, 75/43/11).
    /// </summary>
    public class HistoricosTests
    {
        /// <summary>
        /// Prueba con una ventana 2.00 conectada al equipo simulado, con los punteros y la fecha del último
        /// registro leídos; al terminar desconecta y cierra la ventana.
        /// </summary>
        private static void conVentana(Action<UIUCV_117_Ver02, UCV_117_Ver02> prueba)
        {
            using (Equipo e = new Equipo("UCV-117 2.00"))
            {
                UIUCV_117_Ver02 v = new UIUCV_117_Ver02(e.Puerto, Equipo.Clave, false);
                UCV_117_Ver02 c = (UCV_117_Ver02)v.Modelo;
                try
                {
                    // Pumps messages for up to 30 s until the session is open, the model is not
                    // busy, and both pointer date variables have been read.
                    Assert.True(Equipo.Esperar(() =>
                    {
                        Application.DoEvents();
                        return c.HayUsuarioLogueado && !c.Ocupada
                            && c.variableSimple("Históricos", "Internas", "UltimosDiarios_Puntero_FechaHora").Dato != null
                            && c.variableSimple("Históricos", "Internas", "UltimosHorarios_Puntero_FechaHora").Dato != null;
                    }, 30000));
                    prueba(v, c);
                }
                finally { c.desconectar(); v.Dispose(); }
            }
        }

        private static Button boton(Form f, string texto)
        {
            return f.Controls.OfType<Button>().First(b => b.Text == texto);
        }

        /// <summary>
        /// "Descargar" en Históricos/grupo; en el diálogo hace la elección del usuario y, ya en la descarga, lo de "durante".
        /// Cuando la correctora termina la descarga, cierra el diálogo y devuelve lo que mostraba.
        /// </summary>
        private static string descargar(UIUCV_117_Ver02 v, string grupo, Action<UIHistDiariosVer02> eleccion,
            Action<UIHistDiariosVer02> durante = null)
        {
            UCV_117_Ver02 c = (UCV_117_Ver02)v.Modelo;
            UIHistDiariosVer02 dialogo = null;
            Exception error = null;
            bool fin = false;
            // fin is set only by OnFinDescargaHistorico; the handler is removed in finally so
            // later downloads do not share it.
            Correctora.EventoDeHistorico alTerminar = () => fin = true;
            c.OnFinDescargaHistorico += alTerminar;
            // A Forms timer ticks on this thread during DoEvents or inside a modal loop, so it can
            // answer the dialog while PerformClick is blocked showing it.
            Timer reloj = new Timer { Interval = 100 };
            reloj.Tick += delegate
            {
                try
                {
                    // Picks the visible dialog that is either modal or the one already handed to
                    // eleccion.
                    UIHistDiariosVer02 f = Application.OpenForms.OfType<UIHistDiariosVer02>().FirstOrDefault(x => x.Visible && (x.Modal || x == dialogo));
                    if (f == null) return;
                    // The first modal sighting records the dialog and runs eleccion; a later modal
                    // sighting closes it; once it is shown non-modally during a download, durante
                    // runs a single time, then is cleared.
                    if (f.Modal && dialogo != null)
                        f.Close(); // la elección no cerró el diálogo
                    else if (f.Modal)
                        eleccion(dialogo = f);
                    else if (durante != null && c.estoyDescargandoHistoricos())
                    {
                        durante(f);
                        durante = null;
                    }
                }
                catch (Exception ex) { error = error ?? ex; }
            };
            try
            {
                reloj.Start();
                TreeNode historicos = v.raizArbol().Nodes.Cast<TreeNode>().First(n => n.Text == "Históricos");
                TreeNode nodo = historicos.Nodes.Cast<TreeNode>().First(n => n.Text == grupo);
                nodo.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Descargar").PerformClick();
                // Waits up to 60 s for the end event, then pumps 500 ms more and up to 5 s for a
                // label starting with "Descarga " so the final text is on screen.
                Assert.True(Equipo.Esperar(() => { Application.DoEvents(); return fin; }, 60000));
                Equipo.Esperar(() => { Application.DoEvents(); return false; }, 500);
                Equipo.Esperar(() => { Application.DoEvents(); return dialogo.Controls.OfType<Label>().Any(l => l.Text.StartsWith("Descarga ")); }, 5000);
                if (error != null) throw error;
                // Returns every label of the dialog joined by newlines, which the tests search for
                // the finish or cancel message.
                return string.Join("\n", dialogo.Controls.OfType<Label>().Select(l => l.Text));
            }
            finally
            {
                // If the download never finished, disconnecting stops it before the dialog is
                // disposed.
                if (!fin)
                {
                    c.desconectar(); // corta la descarga antes de cerrar el diálogo
                    Equipo.Esperar(() => { Application.DoEvents(); return false; }, 500);
                }
                reloj.Dispose();
                c.OnFinDescargaHistorico -= alTerminar;
                if (dialogo != null) dialogo.Dispose();
            }
        }

        [Fact]
        public void DescargaDiariaPorFechasTraeSoloLosDiasElegidos()
        {
            conVentana((v, c) =>
            {
                DateTime ultimo = c.FechaRegistroUltimoPunteroDiarioGrabado.Date;
                string dialogo = descargar(v, "Diarios", f =>
                {
                    // Desde falls on day -3 at 23:00 and Hasta on day -1 at 23:00; since only the
                    // day counts, days -3, -2 and -1 are downloaded and the last recorded day is
                    // left out.
                    f.Desde = ultimo.AddDays(-3).AddHours(23); // el día cuenta, no la hora
                    f.Hasta = ultimo.AddDays(-1).AddHours(23);
                    boton(f, "Aceptar").PerformClick();
                });

                // Records come newest first: day -1, then -2, then -3.
                Assert.Equal(new[] { ultimo.AddDays(-1), ultimo.AddDays(-2), ultimo.AddDays(-3) },
                    c.HistoricoDiarios.Items.Select(r => Convert.ToDateTime(r[1]).Date));
                Assert.Contains("Descarga finalizada", dialogo);

                descargar(v, "Diarios", f =>   // un solo día: ése es el último descargado
                {
                    // Desde and Hasta on the same day -2 give a single record, so the
                    // last-downloaded pointer must move to day -2.
                    f.Desde = f.Hasta = ultimo.AddDays(-2);
                    boton(f, "Aceptar").PerformClick();
                });
                Assert.Equal(ultimo.AddDays(-2), c.FechaRegistroUltimoPunteroDiarioDescargado.Date);
            });
        }

        [Fact]
        public void DescargaHorariaPorFechasTraeSoloLasHorasElegidas()
        {
            conVentana((v, c) =>
            {
                DateTime ultimo = c.FechaRegistroUltimoPunteroHorarioGrabado;
                descargar(v, "Horarios", f =>
                {
                    // With Desde at hour -5 plus 40 minutes and Hasta at hour -2 plus 40 minutes,
                    // minutes are ignored, giving four exact hours from -2 down to -5, newest
                    // first.
                    f.Desde = ultimo.AddHours(-5).AddMinutes(40); // la hora cuenta, no los minutos
                    f.Hasta = ultimo.AddHours(-2).AddMinutes(40);
                    boton(f, "Aceptar").PerformClick();
                });

                Assert.Equal(new[] { ultimo.AddHours(-2), ultimo.AddHours(-3), ultimo.AddHours(-4), ultimo.AddHours(-5) },
                    c.HistoricoHorarios.Items.Select(r => Convert.ToDateTime(r[1])));
            });
        }

        [Fact]
        public void DescargaCanceladaSeDetiene()
        {
            conVentana((v, c) =>
            {
                string dialogo = descargar(v, "Horarios", f => boton(f, "Todo").PerformClick(),
                    f => boton(f, "Cancelar").PerformClick());
                int descargados = c.HistoricoHorarios.Items.Count;
                // After two more seconds of pumping, the count must not grow and must stay below a
                // full download.
                Equipo.Esperar(() => { Application.DoEvents(); return false; }, 2000);

                Assert.Equal(descargados, c.HistoricoHorarios.Items.Count);
                Assert.True(descargados < UCV_117.CantidadRegHistHorarios);
                Assert.Contains("Descarga cancelada", dialogo);
            });
        }

        [Fact]
        public void CancelarDelArbolDetieneLaDescargaYLaSiguienteSeResponde()
        {
            conVentana((v, c) =>
            {
                TreeNode diarios = v.raizArbol().Nodes.Cast<TreeNode>().First(n => n.Text == "Históricos")
                    .Nodes.Cast<TreeNode>().First(n => n.Text == "Diarios");
                // This time the cancel comes from the tree node's context menu instead of the
                // dialog.
                descargar(v, "Diarios", f => boton(f, "Todo").PerformClick(),
                    f => diarios.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == "Cancelar").PerformClick());
                Equipo.Esperar(() => { Application.DoEvents(); return false; }, 2000);
                Assert.True(c.HistoricoDiarios.Items.Count < UCV_117.CantidadRegHistDiarios);

                // A full download afterwards must bring every daily record, so the device still
                // answers after the cancel.
                descargar(v, "Diarios", f => boton(f, "Todo").PerformClick());
                Assert.Equal(UCV_117.CantidadRegHistDiarios, c.HistoricoDiarios.Items.Count);
            });
        }

        [Fact]
        public void TodoLeDiceAlEquipoElDiaMasNuevo()
        {
            conVentana((v, c) =>
            {
                DateTime ultimo = c.FechaRegistroUltimoPunteroDiarioGrabado;
                descargar(v, "Diarios", f => boton(f, "Todo").PerformClick());
                // Clearing the local value makes the assertion depend on what function 0x55 reads
                // back from the device.
                c.FechaRegistroUltimoPunteroDiarioDescargado = DateTime.MinValue;
                Equipo.Ejecutar(c, 0x55); // relee lo que el equipo guardó con la fn 0x56

                Assert.Equal(UCV_117.CantidadRegHistDiarios, c.HistoricoDiarios.Items.Count);
                Assert.Equal(ultimo, c.FechaRegistroUltimoPunteroDiarioDescargado);
            });
        }

        [Fact]
        public void PunterosReleidosTrasNuevosRegistrosDanLaFechaDelUltimoGrabado()
        {
            conVentana((v, c) =>
            {
                DateTime diario = c.FechaRegistroUltimoPunteroDiarioGrabado, horario = c.FechaRegistroUltimoPunteroHorarioGrabado;
                // Moving the clock two days ahead makes the daily pointer advance by 2 days and
                // the hourly one by 48 hours.
                DateTime fijada = DateTime.Now.AddDays(2);   // el equipo graba dos días más de registros
                c.cambiarFecha(Utilidades.convertirDateTime2Fecha(fijada));
                c.cambiarHora(Utilidades.convertirDateTime2Hora(fijada));
                Equipo.Ejecutar(c, 14, () => c.escribirFechaHora());
                Equipo.Ejecutar(c, 0x0A, () => c.ejecutarFuncion(0x09, c.TipoValidacionTrama)); // 0x09 relee el último grabado (0x0B, 0x0A)

                Assert.Equal(diario.AddDays(2), c.FechaRegistroUltimoPunteroDiarioGrabado);
                Assert.Equal(horario.AddHours(48), c.FechaRegistroUltimoPunteroHorarioGrabado);
            });
        }
    }
}
