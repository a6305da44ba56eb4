/*
 * Runs an ordered list of function codes against a Correctora one at a time on a background
 * thread. The constructor registers a completion handler with the Correctora for each distinct
 * code. Ejecutar copies the list into a pending queue and starts a worker, which sends the queue
 * head and then polls every 10 ms. When the completion handler advances the shared index and
 * dequeues the head, the worker sends the next code. The worker and the handler share that index
 * and queue under one lock. Static helpers split a numeric range into chunks of 12, 4 and 1.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Correctoras.src.core.enums;

namespace Correctoras.src.core
{
    public class Secuencia
    {

        public delegate void Iniciada();

        public event Iniciada EnInicio;

        public delegate void ComienzoFunc(byte f);

        public event ComienzoFunc EnFuncionComienzo;

        public delegate void FinalizoFunc(byte f);

        public event FinalizoFunc EnFuncionFin;

        public delegate void Finalizada();

        public event Finalizada EnFinal;

        public delegate void AntesDeFinalizar();

        public delegate void Cancelada();

        public event Cancelada EnCancelada;

        /// <summary>
        /// Every code in run order, duplicates kept.
        /// </summary>
        private List<byte> func;
        /// <summary>
        /// Codes still pending; the head is the one sent or awaiting completion.
        /// </summary>
        private List<byte> funcAEjecutar;
        /// <summary>
        /// Starts at -1, is 0 after Ejecutar, and counts completions up to func.Count.
        /// </summary>
        private int iFuncEnEjecucion;

        public enum Estado { Ninguno, Ejecutando, Cancelado, Finalizado, };
        private Estado estado;
        private Correctora correctora;

        private Thread hilo;

        /// <summary>
        /// Guards iFuncEnEjecucion and funcAEjecutar, which the worker and the completion handler
        /// both change.
        /// </summary>
        private object lk;

        private TipoValidTrama TipoValidacionDeTrama;

        public delegate void Progreso(int elepsed, int total);
        public event Progreso InfoProgreso = null;

        /// <summary>
        /// Greedily breaks valor into the sizes in order and returns one size index per chunk. For
        /// 17 and {12,4,1}: one 12 leaves 5, one 4 leaves 1, one 1, giving [0,1,2]. Zero or
        /// negative valor gives an empty array.
        /// </summary>
        public static int[] dividirEntre(int valor, byte[] porciones)
        {
            List<int> porcion = new List<int>();

            if (valor > 0)
            {
                for (int i = 0; i < porciones.Length; i++)
                {
                    int total = valor / porciones[i];
                    for (int j = 0; j < total; j++)
                    {
                        porcion.Add(i);
                    }
                    valor = valor % porciones[i];
                }
            }

            return porcion.ToArray();
        }

        /// <summary>
        /// Splits the inclusive range desde..hasta into 12-, 4- and 1-sized chunks, returned as
        /// indices 0, 1 and 2. If desde exceeds hasta, the range wraps: desde..rangoMaximo-1 is
        /// split first, then 0..hasta. For 30, 5 and 32, the span 30..31 gives [2,2] and 0..5 gives
        /// [1,2,2], so the result is [2,2,1,2,2].
        /// </summary>
        public static List<byte> calcularSecuendia(Int16 desde, Int16 hasta, int rangoMaximo)
        {
            List<byte> sec = new List<byte>();
            byte[] porci = { 12, 4, 1 };
            int[] sec1 = null, sec2 = null;

            if (desde > hasta)
            {
                Int16 t = hasta;
                hasta = (Int16)(rangoMaximo   - 1);
                sec2 = Secuencia.dividirEntre(hasta - desde + 1, porci);
                desde = 0;
                hasta = t;
            }
 
            sec1 = Secuencia.dividirEntre(hasta - desde + 1, porci);

           if (sec2 != null)
                foreach (int i in sec2)
                {
                    sec.Add((byte)i);
                }           

            if (sec1 != null)
                foreach (int i in sec1)
                {
                    sec.Add((byte)i);
                }

            return sec;
        }

        /// <summary>
        /// The handler is registered once per distinct code, but func keeps repeats, so a repeated
        /// code runs repeatedly.
        /// </summary>
        public Secuencia(byte[] funciones,Correctora c)
        {
            this.func = new List<byte>();
            this.estado = Estado.Ninguno;
            this.correctora = c;
            List<byte> funcDone=new List<byte>();

            foreach (byte b in funciones)
            {
                if (!funcDone.Contains(b))
                {
                    correctora.agregarDespuesDeEjecFuncion(b, new AfterExecFuncHandler(despuesDeEjecutarFuncion));
                    funcDone.Add(b);
                }//if
                this.func.Add(b);
            }//foreach

            iFuncEnEjecucion = -1;
            lk = new object();
        }


        public Estado EstadoSec
        {
            get { return estado; }
        }


        private void onTimeOut()
        {
        }


        public void Ejecutar(TipoValidTrama validTipo=TipoValidTrama.LRC)
        {
            estado = Estado.Ejecutando;
            iFuncEnEjecucion = 0;
            funcAEjecutar = new List<byte>();
            funcAEjecutar.AddRange(this.func);

            hilo = new Thread(new ParameterizedThreadStart(this.HacerTareaTh));
            hilo.Start(validTipo);
        }

        private void HacerTareaTh(Object obj)
        {
            TipoValidTrama TipoValidacionDeTrama = (TipoValidTrama)obj;

            // Raise Initial Event
            int iLastFunc = -1;
            
            if (EnInicio != null)
            {
                EnInicio();
            }

            // Wait to each fuction buffer to be clear
            while (funcAEjecutar.Count != 0 && !correctora.estaDesconectado())
            {
                // A cancel is noticed only between polls and does not interrupt the current
                // function. Handler removal, EnFinal and the Finalizado state still follow.
                if (estado == Estado.Cancelado)
                {
                    if (EnCancelada != null)
                        EnCancelada();
                    break;
                }

                lock (lk)
                {
                    // Only the completion handler changes the index, so this block sends each
                    // function once. Progress is 1-based, e.g. (1, 5) for the first of five.
                    if (iLastFunc != iFuncEnEjecucion)
                    {
                        iLastFunc = iFuncEnEjecucion;

                        //Raise the function start event
                        if (this.EnFuncionComienzo != null)
                        {
                            // Raise the event
                            this.EnFuncionComienzo(func[iLastFunc]);
                        }


                        if (this.InfoProgreso != null)
                        {
                            this.InfoProgreso(iFuncEnEjecucion+1, func.Count);
                        }
                                               

                        //Run the function
                        this.correctora.ejecutarFuncion(funcAEjecutar[0],TipoValidacionDeTrama);
                    }
                }//lock

                //Wait for a bit
                Thread.Sleep(10);
            }//while

            // Remove handlers
            foreach (byte b in this.func)
            {
                correctora.quitarDespuesDeEjecFuncion(b, new AfterExecFuncHandler(despuesDeEjecutarFuncion));
            }//foreach

            // We have reach the end signal the end event
            if (this.EnFinal != null)
            {
                this.EnFinal();
            }
            // Set after EnFinal, so that event's handlers still see Ejecutando or Cancelado.
            this.estado = Estado.Finalizado;
            hilo = null;
        }


        /// <summary>
        /// Only sets the flag; the worker reacts on its next poll.
        /// </summary>
        public void Cancelar()
        {
            estado = Estado.Cancelado;
        }


        /// <summary>
        /// Valid only while iFuncEnEjecucion is between 0 and func.Count - 1.
        /// </summary>
        public byte FuncionEnEjecucion
        {
            get{
                return func[iFuncEnEjecucion];
            }
        }


        public bool estaEjecutando
        {
            get
            {
                return estado == Estado.Ejecutando;
            }
        }


        /// <summary>
        /// True once the completion handler has run for every entry in func.
        /// </summary>
        public bool Termino
        {
            get
            {
                return iFuncEnEjecucion == func.Count;
            }
        }


        public bool Comenzo
        {
            get
            {
                return estado == Estado.Ejecutando;
            }
        }


        /// <summary>
        /// Raises EnFuncionFin for the finished function, then under the lock advances the index
        /// and drops the queue head. This lets the worker send the next code, or leave its loop
        /// once the queue is empty.
        /// </summary>
        private void despuesDeEjecutarFuncion(byte b, byte[] respuesta, Correctora c)
        {
            // Raise the Function finish event   
            if (EnFuncionFin != null)
            {
                // Raise the event
                EnFuncionFin(func[iFuncEnEjecucion]);
            }

            lock (lk)
            {
                iFuncEnEjecucion++;
                funcAEjecutar.RemoveAt(0);
            }//lock
        }
    }//Secuencia
}
