using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Correctoras.src.core;
using Correctoras.src.forms;
using Xunit;

namespace Correctoras.Tests
{
    /// <summary>
    /// Manejo de las ventanas en las pruebas: mostrarlas, esperarlas, pulsar sus menús y buscar sus diálogos y controles.
    /// </summary>
    internal static class Pantallas
    {
        /// <summary>
        /// Muestra la ventana en un hilo propio y corre los pasos en él, de a uno: cada paso se repite cada 200 ms hasta que
        /// devuelve true. Al terminar (o a los 60 s) cierra los diálogos y la ventana y desconecta.
        /// </summary>
        public static void mostrar<T>(Func<T> crear, params Func<T, bool>[] pasos) where T : UICorrectora
        {
            // Mono envía lo que se postea al contexto de WinForms al hilo que lo usó primero: que sea el de las pruebas, no éste.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
            Exception error = null;
            int hechos = 0;
            // The window runs on its own STA thread because ShowDialog blocks. The test thread
            // only waits with Join.
            Thread hilo = new Thread(() =>
            {
                T w = crear();
                Stopwatch reloj = Stopwatch.StartNew();
                // The timer is created on the window's thread, so its ticks run there, including
                // during modal dialogs.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    try
                    {
                        // Each step is retried on every tick until it returns true. An exception
                        // is stored, and closing starts on the same tick.
                        if (hechos < pasos.Length && pasos[hechos](w)) hechos++;
                    }
                    catch (Exception ex) { error = ex; }
                    if (hechos == pasos.Length || error != null || reloj.ElapsedMilliseconds > 60000)
                    {
                        timer.Stop();
                        // The loop runs backwards because disposing a form removes it from
                        // OpenForms.
                        for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                            if (Application.OpenForms[i] != w) Application.OpenForms[i].Dispose();
                        // The main window is closed last so its ShowDialog returns.
                        w.Close();
                    }
                };
                timer.Start();
                try { w.ShowDialog(); }
                finally { w.Modelo.desconectar(); }
            });
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            // The 90 s Join leaves margin over the 60 s step limit for closing.
            Assert.True(hilo.Join(90000), "la ventana no se cerró");
            if (error != null) throw new Exception("paso " + hechos, error);
            Assert.True(hechos == pasos.Length, "tiempo agotado en el paso " + hechos);
        }

        /// <summary>Muestra la ventana, espera que inicie sesión y lea la configuración, corre la prueba y la cierra.</summary>
        public static void conVentana<T>(string modelo, Func<string, T> crear, Action<T> prueba) where T : UICorrectora
        {
            using (Equipo equipo = new Equipo(modelo))
            {
                T w = crear(equipo.Puerto);
                try
                {
                    w.Show();
                    // A non-null Metano is taken as the sign that the configuration has been read.
                    Assert.True(esperar(() => libre(w) && ((VariableSimple)w.Modelo.cromatografia().variable("Metano")).Dato != null),
                        "la ventana no inició sesión ni leyó la configuración");
                    prueba(w);
                }
                finally
                {
                    // Close, dispose and disconnect happen in the finally, before the using stops
                    // the device.
                    w.Close();
                    w.Dispose();
                    w.Modelo.desconectar();
                }
            }
        }

        /// <summary>Espera la condición procesando los mensajes de las ventanas; false si no se cumplió a tiempo.</summary>
        public static bool esperar(Func<bool> condicion, int milisegundos = 20000)
        {
            return Equipo.Esperar(() => { Application.DoEvents(); return condicion(); }, milisegundos);
        }

        public static bool libre(UICorrectora w)
        {
            return w.Modelo.HayUsuarioLogueado && !w.Modelo.Ocupada;
        }

        /// <summary>
        /// Ítem del menú principal con ese texto (a cualquier profundidad); si está habilitado lo pulsa después de volver
        /// (puede abrir un diálogo modal) y devuelve true.
        /// </summary>
        public static bool pulsar(UICorrectora w, string texto)
        {
            ToolStripMenuItem mi = buscar(w.MainMenuStrip.Items, texto);
            Assert.True(mi != null, "no hay ítem " + texto);
            if (!mi.Enabled) return false;
            // BeginInvoke defers the click until after returning. A modal dialog opened by the
            // click would otherwise block the step inside the tick.
            w.BeginInvoke(new MethodInvoker(mi.PerformClick));
            return true;
        }

        private static ToolStripMenuItem buscar(ToolStripItemCollection items, string texto)
        {
            foreach (ToolStripMenuItem mi in items.OfType<ToolStripMenuItem>())
            {
                // Removing "&" matches the text without mnemonic markers.
                if (mi.Text.Replace("&", "") == texto) return mi;
                ToolStripMenuItem h = buscar(mi.DropDownItems, texto);
                if (h != null) return h;
            }
            return null;
        }

        public static TreeNode nodo(UICorrectora w, Grupo g)
        {
            // The group's node is recognized by its Tag, among the children of the node for its
            // Facil.
            return w.nodoArbol(g.Facil).Nodes.Cast<TreeNode>().First(n => n.Tag == g);
        }

        /// <summary>Pulsa el ítem del menú contextual del nodo del grupo en el árbol y espera que la ventana quede libre.</summary>
        public static void menuContextual(UICorrectora w, Grupo g, string texto)
        {
            nodo(w, g).ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == texto).PerformClick();
            Assert.True(esperar(() => libre(w)), texto + " no terminó");
        }

        /// <summary>Primera ventana abierta que cumple la condición (null si no hay).</summary>
        public static Form dialogo(Func<Form, bool> cual)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(cual);
        }

        /// <summary>Primer control del tipo T (con ese texto, si se da) entre los descendientes del padre.</summary>
        public static T control<T>(Control padre, string texto = null) where T : Control
        {
            // The search is depth-first and returns the first match in Controls order.
            foreach (Control c in padre.Controls)
            {
                if (c is T && (texto == null || c.Text == texto)) return (T)c;
                T h = control<T>(c, texto);
                if (h != null) return h;
            }
            return null;
        }

        /// <summary>Control con ese nombre entre los descendientes del padre.</summary>
        public static T porNombre<T>(Control padre, string nombre) where T : Control
        {
            // Find searches all descendants. Without a match, [0] throws IndexOutOfRangeException.
            return (T)padre.Controls.Find(nombre, true)[0];
        }
    }
}
