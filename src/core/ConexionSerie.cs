/*
 * Runs a serial request/response exchange on a background worker thread. Callers queue request
 * frames with Enviar, and HacerTarea takes the head of the queue, writes it, reads the reply until
 * the line goes quiet, and validates it with either an LRC or a CRC16 check. The queue and the
 * skip flag are shared between callers and the worker under one lock, while the stop flag is
 * volatile. conectar opens the port and starts the worker, and desconectar stops it. Counters in
 * Estadistica track sends, retries, checksum errors and good replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO.Ports;
using Correctoras.src.core.log;
using Correctoras.src.core.enums;

namespace Correctoras.src.core
{
    public class ConexionSerie
    {
        /// <summary>
        /// Holds a copy of a request frame, its validation type and its attempt count. The count
        /// lives on the object, so a request that is interrupted and later picked up again
        /// continues from the attempts it already used.
        /// </summary>
        private class Pregunta
        {
            /// <summary>
            /// AddRange copies the caller's bytes, and Request builds a fresh array on each read,
            /// so changes to either array outside this class do not alter the queued frame.
            /// </summary>
            private List<Byte> request;
            private int retries;
            public TipoValidTrama TipoValidacionTrama { get; private set; }

            public Pregunta(Byte[] request, TipoValidTrama valTipo)
            {
                this.TipoValidacionTrama = valTipo;
                this.request = new List<Byte>();
                this.request.AddRange(request);
                this.retries = 0;
            }

            public int Retry{
                get { return this.retries; }
                set {this.retries = value;}
            }

            public Byte[] Request{
                get{ return this.request.ToArray();}
            }
        }

        /// <summary>
        /// Set to null by the worker itself when its loop ends, which is what ServicioActivo
        /// checks.
        /// </summary>
        private Thread hilo;
        private SerialPort puertoSerie;
        /// <summary>
        /// Volatile so the worker's loop condition sees a change made on another thread.
        /// </summary>
        private volatile bool parar;
        private Queue<Pregunta> preguntas;
        private Object locker;
        private int timeOut;
        /// <summary>
        /// Milliseconds to wait for the first byte of a reply; later bytes of the same reply wait
        /// only 200 ms.
        /// </summary>
        private const int TimeOutEsp = 2000;
        private Estadistica estadistica;
        /// <summary>
        /// Set when a high priority request is placed at the front; the worker checks it before
        /// each attempt and leaves the current request without dequeuing it.
        /// </summary>
        private bool saltearTareaActual;

        /// <summary>
        /// The handler's return value decides whether the reply is checksum-validated; false counts
        /// as a retry and the request is attempted again.
        /// </summary>
        public delegate bool DataRecived(Byte[] response);
        public event DataRecived Received; //evento que dispara cuando llegan datos

        public delegate void RecivedRightData(Byte[] response);
        public event RecivedRightData ReceivedOk;

        public delegate void ErrorHappened(Byte[] error);
        public event ErrorHappened Error; //evento que dispara cuando no se obtiene respuesta valida

        /// <summary>
        /// Raised only from the second attempt on, since every raise is guarded by Retry &gt; 0.
        /// </summary>
        public delegate void Resent(Byte[] request, int retries);
        public event Resent Retry; //evento que dispara cuando se reintenta comunicación

        /// <summary>
        /// Only configures the port; it is opened in conectar.
        /// </summary>
        public ConexionSerie(string com,
                            int baudRate,
                            int dataBit,
                            System.IO.Ports.Parity parity,
                            System.IO.Ports.StopBits stop)
        {
            this.locker = new object();
            this.preguntas = new Queue<Pregunta>();
            this.puertoSerie = new SerialPort(com);
            this.puertoSerie.BaudRate = baudRate;
            this.puertoSerie.DataBits = dataBit;
            this.puertoSerie.Parity = parity;
            this.puertoSerie.StopBits = stop;
            this.timeOut = TimeOutEsp;
            this.saltearTareaActual = false;
            this.estadistica = new Estadistica();
        }

        public void conectar()
        {
            this.conectar(PuertoIdentificacion);
        }

        /// <summary>
        /// When the port is already open nothing happens, so a repeated call does not start a
        /// second worker. RTS and DTR are raised after opening.
        /// </summary>
        public void conectar(string com)
        {
            bool exc = true;
            if (!PuertoAbierto)
            {
                puertoSerie.PortName = com;
                puertoSerie.Open();
                puertoSerie.RtsEnable = true;
                puertoSerie.DtrEnable = true;
                exc = false;
            }
            if (!exc)
            {
                hilo = new Thread(HacerTarea);
                lock (locker)
                {
                    parar = false;
                }
                hilo.Start();
            }
        }

        /// <summary>
        /// The worker notices the flag at its next loop check; closing the port also makes a
        /// pending read fail, which ends the worker.
        /// </summary>
        public void desconectar()
        {
            lock (locker)
            {
                parar = true;
            }
            puertoSerie.Close();
        }

        /// <summary>
        /// The request the worker is currently attempting keeps its local reference and continues;
        /// its later removal checks that it is still at the head, so it cannot remove some other
        /// request.
        /// </summary>
        public void descartarTareas()
        {
            lock (locker)
            {
                this.preguntas.Clear();
            }
        }

        public void Enviar(Byte[] stream, int timeOut, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            this.Enviar(stream, timeOut, PrioridadRequest.Normal, valTipo);
        }

        public enum PrioridadRequest
        {
            Normal = 1,
            Alta = 2
        }

        /// <summary>
        /// High priority rebuilds the queue with the new request first, so [A, B] becomes [N, A,
        /// B]. If A is being attempted, the skip flag makes the worker stop its attempts; A stays
        /// queued behind N and resumes with its earlier attempt count.
        /// </summary>
        public void Enviar(Byte[] stream, int timeOut, PrioridadRequest p, TipoValidTrama valTipo = TipoValidTrama.LRC)
        {
            lock (locker)
            {
                this.timeOut = TimeOutEsp;                
                if (p == PrioridadRequest.Normal)
                {
                    this.preguntas.Enqueue(new Pregunta(stream,valTipo));
                    this.saltearTareaActual = false;
                }
                else
                {
                    Queue<Pregunta> temp = new Queue<Pregunta>();
                    while (this.preguntas.Count != 0)
                    {
                        temp.Enqueue(preguntas.Dequeue());
                    }
                    this.preguntas.Enqueue(new Pregunta(stream,valTipo));
                    while (temp.Count != 0)
                    {
                        this.preguntas.Enqueue(temp.Dequeue());
                    }
                    this.saltearTareaActual = true;
                }
            }
        }

        public string PuertoIdentificacion
        {
            get { return puertoSerie.PortName; }
        }

        public bool PuertoAbierto
        {
            get { return puertoSerie.IsOpen; }
        }

        public bool ServicioActivo
        {
            get { return (hilo != null) && (hilo.IsAlive); }
        }

        public Byte funcionNumero(Byte[] response)
        {
            Byte toReturn = 0;
            if (response != null)
            {
                toReturn = response[0];
            }
            return toReturn;
        }

        /// <summary>
        /// Another thread can change the queue right after this returns, which is why the worker
        /// checks the count again under the lock.
        /// </summary>
        public bool HayTareaPendiente
        {
            get
            {
                bool toReturn = false;
                lock (locker)
                {
                    toReturn = (this.preguntas.Count != 0);
                }
                return toReturn; 
            }
        }

        public Estadistica EstadisticaConexion
        {
            get { return this.estadistica; }
        }

        protected Thread Hilo{
            get { return this.hilo; }
        }

        private void HacerTarea()
        {
            bool exc = false;
            // Ends when a stop is requested or when a port read throws IOException or
            // InvalidOperationException.
            while (!parar && !exc)
            {
                if (HayTareaPendiente)
                {
                    Pregunta preguntaActual = null;
                    List<Byte> resp_temp = new List<Byte>();
                    // Four attempts in total per request, counting the first send.
                    int maxIntentos = 4;                    
                    int timeOutLocal=0;
                    lock(locker)
                    {
                        // The queue may have been cleared between HayTareaPendiente and this lock;
                        // continue returns to the outer loop condition.
                        if (this.preguntas.Count == 0) continue;
                        // Peek keeps the request at the head during its attempts, so a high
                        // priority request can still be put in front of it.
                        preguntaActual = this.preguntas.Peek();
                        timeOutLocal = TimeOutEsp;
                    }
                    // The first byte of the frame is logged as its CodigoFuncion.
                    Correctoras.src.core.log.Log.WriteIfExists(String.Format("REQUEST ({0})=> VAL TYPE: {1} - FRAME: {2} ", ((CodigoFuncion)Convert.ToInt32(preguntaActual.Request[0])).ToString(), preguntaActual.TipoValidacionTrama.ToString(), Utilidades.ByteArrayToHex(preguntaActual.Request)));

                    while (preguntaActual.Retry < maxIntentos && !exc)
                    {
                        lock (locker)
                        {
                            // Only the attempt loop is left, not the outer loop; the next pass
                            // peeks the new head.
                            if (this.saltearTareaActual)
                            {
                                this.saltearTareaActual = false;
                                break;
                            }
                        }
                        puertoSerie.ReadTimeout = timeOutLocal;
                        if (puertoSerie.IsOpen)
                        {
                            // Clears leftover bytes so a late reply to an earlier attempt is not
                            // read as part of this one.
                            puertoSerie.DiscardOutBuffer();
                            puertoSerie.DiscardInBuffer();
                        }
                        resp_temp.Clear();
                        int cantDatosEnviar = preguntaActual.Request.Length;
                        // Sends one byte at a time with a 5 ms pause, so an 8-byte frame takes at
                        // least 40 ms. Write exceptions are swallowed and the attempt goes on to
                        // read.
                        for (int j = 0; j < cantDatosEnviar; j++)
                        {
                            try
                            {
                                puertoSerie.Write(preguntaActual.Request, j, 1);
                                Thread.Sleep(5);
                            }                          
                            catch (Exception)
                            {
                            }
                        }
                        this.estadistica.Enviados++;
                        // The first byte may take up to 2000 ms; after each byte the timeout drops
                        // to 200 ms, so the reply ends when the line is silent for 200 ms. A port
                        // failure sets exc, which ends both loops and the worker.
                        while (!exc)
                        {
                            try
                            {
                                resp_temp.Add((Byte)puertoSerie.ReadByte());
                                puertoSerie.ReadTimeout = 200;
                            }
                            catch (TimeoutException) { break; } //fin recibir
                            catch (System.IO.IOException) { exc = true; } //fin recibir- puerto cerrado
                            catch (InvalidOperationException) { exc = true; } //fin recibir- puerto cerrado
                        }
                        // An empty reply uses up one attempt through the increment at the end of
                        // the loop.
                        if (resp_temp.Count == 0)  //no se recibieron datos
                        {
                            if (preguntaActual.Retry > 0 
                                && this.Retry != null)
                            {
                                this.estadistica.Reintentos++;
                                Retry(preguntaActual.Request, preguntaActual.Retry);
                            }
                        }
                        else  // se recibieron datos
                        {
                            // The LRC over the whole reply, its own LRC byte included, must come
                            // to 0 for the frame to be valid.
                            if (preguntaActual.TipoValidacionTrama == TipoValidTrama.LRC)
                            {
                                if (Received(resp_temp.ToArray()))
                                {
                                    // el CRC esta OK?
                                    if (Utilidades.lrc(resp_temp.ToArray()) != 0)
                                    {
                                        if (preguntaActual.Retry > 0 && this.Retry != null)
                                        {
                                            this.estadistica.CrcError++;
                                            Retry(preguntaActual.Request, preguntaActual.Retry);
                                        }
                                        // Counted here because continue skips the increment at the
                                        // end of the loop, so each failed attempt is counted once.
                                        preguntaActual.Retry++;
                                        continue;
                                    }
                                    // si, pregunta respondida, se saca de las preguntas
                                    lock (locker)
                                    {
                                        // Removed only if still at the head, since a high priority
                                        // request or descartarTareas may have changed the queue
                                        // meanwhile.
                                        if (this.preguntas.Count != 0 && this.preguntas.Peek() == preguntaActual) this.preguntas.Dequeue();
                                    }
                                    // RecibidosOk is incremented only when a handler is attached.
                                    if (this.ReceivedOk != null)
                                    {
                                        this.estadistica.RecibidosOk++;
                                        this.ReceivedOk(resp_temp.ToArray());
                                    }
                                    break;
                                }
                                else
                                {
                                    // The CRC16 branch below does not match an LRC request, so
                                    // control reaches the attempt increment.
                                    this.estadistica.Reintentos++;
                                }
                            }
                            // The last two bytes are the received CRC, compared byte by byte with
                            // Utilidades.crc of the rest. For a 7-byte reply, bytes 0 to 4 are the
                            // payload and bytes 5 and 6 the CRC.
                            if (preguntaActual.TipoValidacionTrama == TipoValidTrama.CRC16)
                            {
                                if (Received(resp_temp.ToArray()))
                                {
                                    // el CRC del paquete recibido                                    
                                    byte[] arr = resp_temp.ToArray();
                                    byte[] recivedCrc = new byte[2];
                                    recivedCrc[0] = arr[arr.Length - 2];
                                    recivedCrc[1] = arr[arr.Length - 1];
                                    // Payload es el paquete entero menos el crc
                                    byte[] payload = new byte[arr.Length - 2];
                                    Array.Copy(arr, payload, payload.Length);
                                    // Se calcula el CRC 
                                    byte[] crcCalculed = Utilidades.crc(payload);

                                    if( (recivedCrc[0] != crcCalculed[0]) ||
                                        (recivedCrc[1] != crcCalculed[1]))
                                    {
                                        if (preguntaActual.Retry > 0 && this.Retry != null)
                                        {
                                            this.estadistica.CrcError++;
                                            Retry(preguntaActual.Request, preguntaActual.Retry);
                                        }
                                        preguntaActual.Retry++;
                                        continue;
                                    }
                                    // si, pregunta respondida, se saca de las preguntas

                                    lock (locker)
                                    {
                                        if (this.preguntas.Count != 0 && this.preguntas.Peek() == preguntaActual) this.preguntas.Dequeue();
                                    }
                                    if (this.ReceivedOk != null)
                                    {
                                        Correctoras.src.core.log.Log.WriteIfExists(String.Format("RESPONSE OK => VAL TYPE: {0} - FRAME: {1} ", preguntaActual.TipoValidacionTrama, Utilidades.ByteArrayToHex(resp_temp.ToArray())));
                                        this.estadistica.RecibidosOk++;
                                        this.ReceivedOk(resp_temp.ToArray());
                                    }
                                    break;
                                }
                                else
                                {
                                    this.estadistica.Reintentos++;
                                }
                            }
                        }
                        preguntaActual.Retry++;
                        
                    }
                    // Only a request that used all four attempts reports an error; leaving early
                    // through the skip flag or a port failure keeps the count lower. Error
                    // receives the last reply read, which may be empty.
                    if (preguntaActual.Retry == maxIntentos)
                    {
                        lock (locker)
                        {
                            if (this.preguntas.Count != 0 && this.preguntas.Peek() == preguntaActual) this.preguntas.Dequeue();
                        }
                        Correctoras.src.core.log.Log.WriteIfExists(String.Format("RESPONSE ERROR => VAL TYPE: {0} - FRAME: {1} ", preguntaActual.TipoValidacionTrama, Utilidades.ByteArrayToHex(resp_temp.ToArray())));
                        this.Error(resp_temp.ToArray());
                    }
                }
                else
                {
                    // Polls the queue every millisecond while it is empty.
                    Thread.Sleep(1); //mas agil si no hay tareas
                }
            }
            // Lets ServicioActivo report false once the worker has finished.
            hilo = null;
        }

        private bool estaCorriendo()
        {
            return false;
        }
    }
}
