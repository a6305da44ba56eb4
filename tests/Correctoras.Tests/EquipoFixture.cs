using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Correctoras.src.core;

namespace Correctoras.Tests
{
    /// <summary>
    /// Arranca el equipo simulado de stubs/ (equipo.sh: par de pty de socat + equipo.py) para un modelo,
    /// en un puerto /dev/ttyUSB propio, y lo detiene al terminar. La prueba abre Puerto con el modelo del
    /// programa; el proceso de pruebas corre con LD_PRELOAD=stubs/libptyshim.so (equipo.runsettings).
    /// </summary>
    public sealed class Equipo : IDisposable
    {
        public const string Clave = "12345678";
        /// <summary>
        /// Each test process gets its own block of ports, pid % 10000 · 100. For example, pid 12345
        /// gives 234500, and the first port is /dev/ttyUSB234501. A process can take 100 ports
        /// before reaching the next pid's block.
        /// </summary>
        private static int siguiente = Process.GetCurrentProcess().Id % 10000 * 100;

        public static readonly string Raiz = buscarRaiz();
        public string Puerto { get; private set; }

        public Equipo(string modelo)
        {
            // Interlocked gives distinct ports to tests that run in parallel.
            Puerto = "/dev/ttyUSB" + Interlocked.Increment(ref siguiente);
            equipoSh("start \"" + modelo + "\" " + Puerto);
        }

        public void Dispose()
        {
            equipoSh("stop " + Puerto);
        }

        private static void equipoSh(string argumentos)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sh", Path.Combine(Raiz, "stubs", "equipo.sh") + " " + argumentos)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["EQUIPO_RUN"] = "/tmp/equipo-pruebas";
            using (Process p = Process.Start(psi))
            {
                // Standard output and error are kept only for the exception message when equipo.sh
                // fails.
                string salida = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("equipo.sh " + argumentos + ": " + salida);
            }
        }

        private static string buscarRaiz()
        {
            // The search climbs from the assembly's folder until it finds stubs/equipo.sh. If no
            // folder has it, Parent becomes null at the root and the loop throws
            // NullReferenceException.
            DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(typeof(Equipo).Assembly.Location));
            while (!File.Exists(Path.Combine(d.FullName, "stubs", "equipo.sh"))) d = d.Parent;
            return d.FullName;
        }

        /// <summary>Ejecuta la función en el modelo y espera a que termine (respuesta procesada).</summary>
        public static void Ejecutar(Correctora c, byte funcion, Action accion = null, int milisegundos = 15000)
        {
            using (ManualResetEvent listo = new ManualResetEvent(false))
            {
                // The handler is added before acting so a fast response is not missed. The finally
                // removes it, so it never outlives this call.
                AfterExecFuncHandler h = (f, r, co) => listo.Set();
                c.agregarDespuesDeEjecFuncion(funcion, h);
                try
                {
                    // Without an accion, the function itself is sent. An accion must cause the
                    // device to answer that same function, e.g. login is answered with function 1.
                    if (accion == null) c.ejecutarFuncion(funcion, c.TipoValidacionTrama);
                    else accion();
                    if (!listo.WaitOne(milisegundos))
                        throw new TimeoutException("sin respuesta a la función 0x" + funcion.ToString("X2"));
                }
                finally { c.quitarDespuesDeEjecFuncion(funcion, h); }
            }
        }

        /// <summary>Espera a que se cumpla la condición.</summary>
        public static bool Esperar(Func<bool> condicion, int milisegundos = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!condicion())
            {
                // The time limit is checked only after the condition fails, so the condition is
                // evaluated at least once; polling is every 50 ms.
                if (sw.ElapsedMilliseconds > milisegundos) return false;
                Thread.Sleep(50);
            }
            return true;
        }
    }
}
