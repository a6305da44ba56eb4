using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.core.ModelCFI;
using Correctoras.src.forms;
using Correctoras.src.forms.UICFI103;
using Correctoras.src.forms.UICFI117;
using Xunit;

namespace Correctoras.Tests
{
    /// <summary>
    /// Ventanas CFI-117 y CFI-103 contra el equipo simulado, manejadas por sus menús y diálogos.
    /// </summary>
    public class CFITests
    {
        /// <summary>
        /// Muestra la ventana y corre los pasos en su hilo, de a uno: cada paso se repite cada 200 ms hasta que
        /// devuelve true. Al terminar (o a los 60 s) cierra la ventana y desconecta.
        /// </summary>
        private static void mostrar(Func<UICorrectora> crear, params Func<UICorrectora, bool>[] pasos)
        {
            Exception error = null;
            int hechos = 0;
            Thread hilo = new Thread(() =>
            {
                UICorrectora w = crear();
                Stopwatch reloj = Stopwatch.StartNew();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    try
                    {
                        if (hechos < pasos.Length && pasos[hechos](w)) hechos++;
                    }
                    catch (Exception ex) { error = ex; }
                    if (hechos == pasos.Length || error != null || reloj.ElapsedMilliseconds > 60000)
                    {
                        timer.Stop();
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                            if (Application.OpenForms[i] != w) Application.OpenForms[i].Dispose();
                        w.Close();
                    }
                };
                timer.Start();
                try { w.ShowDialog(); }
                finally { w.Modelo.desconectar(); }
            });
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            Assert.True(hilo.Join(90000), "la ventana no se cerró");
            if (error != null) throw new Exception("paso " + hechos, error);
            Assert.True(hechos == pasos.Length, "tiempo agotado en el paso " + hechos);
        }

        private static bool libre(UICorrectora w)
        {
            return w.Modelo.HayUsuarioLogueado && !w.Modelo.Ocupada;
        }

        /// <summary>
        /// Ítem del menú principal con ese texto; lo pulsa después de volver (puede abrir un diálogo modal).
        /// </summary>
        private static bool pulsar(UICorrectora w, string texto)
        {
            ToolStripMenuItem mi = buscar(w.MainMenuStrip.Items, texto);
            Assert.True(mi != null && mi.Enabled, texto);
            w.BeginInvoke(new MethodInvoker(mi.PerformClick));
            return true;
        }

        private static ToolStripMenuItem buscar(ToolStripItemCollection items, string texto)
        {
            foreach (ToolStripItem i in items)
            {
                ToolStripMenuItem mi = i as ToolStripMenuItem;
                if (mi == null) continue;
                if (mi.Text.Replace("&", "") == texto) return mi;
                mi = buscar(mi.DropDownItems, texto);
                if (mi != null) return mi;
            }
            return null;
        }

        private static Form dialogo(string titulo)
        {
            foreach (Form f in Application.OpenForms)
                if (f.Text == titulo) return f;
            return null;
        }

        private static T control<T>(Control padre, string texto = null) where T : Control
        {
            foreach (Control c in padre.Controls)
            {
                if (c is T && (texto == null || c.Text == texto)) return (T)c;
                T h = control<T>(c, texto);
                if (h != null) return h;
            }
            return null;
        }

        [Fact]
        public void Cfi117IniciaSesionYLeeSuConfiguracion()
        {
            using (Equipo equipo = new Equipo("CFI-117 3.1"))
                mostrar(() => new UICFI_117(equipo.Puerto, Equipo.Clave, false),
                    w => libre(w) && ((CFI_117)w.Modelo).CalibracionPresion.Items.Count == 5,
                    w =>
                    {
                        CFI_117 c = (CFI_117)w.Modelo;
                        Assert.Equal(1.01325f, (float)c.PresionBase.Dato);
                        Assert.StartsWith("CFI-117 equipo", c.ID);
                        Assert.EndsWith("Conectado", w.Text);
                        return true;
                    });
        }

        [Fact]
        public void Cfi117VerificacionDePresionLeeLaPresionDelEquipo()
        {
            float medido = float.NaN, leido = float.NaN;
            using (Equipo equipo = new Equipo("CFI-117 3.1"))
                mostrar(() => new UICFI_117(equipo.Puerto, Equipo.Clave, false),
                    w => libre(w) && ((CFI_117)w.Modelo).CalibracionPresion.Items.Count == 5 && pulsar(w, "Congelar Presión"),
                    w => libre(w) && ((CFI_117)w.Modelo).PresionCongelada && pulsar(w, "Verificar calibración"),
                    w =>
                    {
                        Form d = dialogo("Verificación de presión...");
                        if (d == null || w.Modelo.Ocupada) return false;     // fecha y hora leídas
                        w.Modelo.variableSimple("Actuales", "Instant", "Pres_Inst_Valor").Dato = -1f;
                        control<TextBox>(d).Text = "3";
                        control<Button>(d, "Verificar").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        Form d = dialogo("Verificación de presión...");
                        ListView sumario = control<ListView>(d);
                        if (sumario.Items.Count == 0) return false;
                        medido = float.Parse(sumario.Items[0].SubItems[1].Text, CultureInfo.InvariantCulture);
                        leido = ((CFI_117)w.Modelo).PresionValor;
                        control<Button>(d, "Reiniciar").PerformClick();
                        control<Button>(d, "Cerrar").PerformClick();
                        return true;
                    });
            Assert.NotEqual(-1f, leido);
            Assert.Equal((double)leido, (double)medido, 3);
        }

        [Fact]
        public void Cfi103IniciaSesion()
        {
            using (Equipo equipo = new Equipo("CFI-103 2.5"))
                mostrar(() => new UICFI_103(equipo.Puerto, Equipo.Clave, false),
                    w => w.Modelo.HayUsuarioLogueado && w.Text.EndsWith("Conectado"));
        }

        [Fact]
        public void Cfi103CalibracionDePresionDiferencialEscritaYLeidaDeVuelta()
        {
            float[] patrones = { 10.5f, 400f, 900f, 1400f, 1990.25f };
            Calibracion anterior = null;
            CalibracionHistorica leida = null;
            using (Equipo equipo = new Equipo("CFI-103 2.5"))
                mostrar(() => new UICFI_103(equipo.Puerto, Equipo.Clave, false),
                    w =>
                    {
                        CFI_103 c = (CFI_103)w.Modelo;
                        if (!libre(w) || c.CalibracionPresionDiferencial.Items.Count != 5) return false;
                        anterior = c.CalibracionPresionDiferencial.Primera;
                        return pulsar(w, "Congelar Presión diferencial");
                    },
                    w => libre(w) && ((CFI_103)w.Modelo).PresionDiferencialCongelada && pulsar(w, "Iniciar calibración"),
                    w =>
                    {
                        Form d = dialogo("Calibración de presión diferencial...");
                        if (d == null) return false;
                        Button asignar = control<Button>(d, "Asignar al punto");
                        ListView puntos = control<ListView>(d);
                        for (int i = 0; i < patrones.Length; i++)
                        {
                            puntos.Items[i].Selected = true;
                            control<TextBox>(d).Text = patrones[i].ToString(CultureInfo.InvariantCulture);
                            if (!asignar.Enabled) return false;                 // aún sin lectura del ADC
                            asignar.PerformClick();
                        }
                        control<Button>(d, "Escribir calibración").PerformClick();
                        return true;
                    },
                    w =>
                    {
                        Form d = dialogo("Calibración de presión diferencial...");
                        if (control<Label>(d, "Calibración escrita.") == null) return false;
                        control<Button>(d, "Cerrar").PerformClick();
                        leida = ((CFI_103)w.Modelo).CalibracionPresionDiferencial;
                        for (int i = 0; i < patrones.Length; i++) leida.setValor(i, -1f);
                        ((CFI_103)w.Modelo).leerCalibPresionDiferencial();
                        return true;
                    },
                    w => libre(w) && leida.valor(0) != -1f);
            for (int i = 0; i < patrones.Length; i++)
            {
                Assert.Equal(patrones[i], leida.valor(i));
                Assert.Equal(anterior.valor(i), leida.valorAnterior(i));
            }
        }
    }
}
