/*
 * Counts messages sent, retries, good replies and CRC errors as doubles, and every read and write
 * of a counter is taken under one shared lock. The three percentage properties divide a counter by
 * Enviados and multiply by 100. Each reads its two counters under separate locks, so a write
 * between the two reads can pair values from different moments. reset zeroes all four counters
 * inside a single lock.
 */
using System;

namespace Correctoras.src.core
{
    public class Estadistica
    {
        private double enviados;
        private double reintentos;
        private double recibidosOK;
        private double crcError;
        /// <summary>
        /// Private lock object shared by every accessor; because it is private, outside code cannot
        /// lock on it.
        /// </summary>
        private Object block;

        public Estadistica()
        {
            // The lock object must exist before reset runs, since locking on null throws
            // ArgumentNullException.
            this.block = new object();
            reset();
        }

        public void reset()
        {
            lock (this.block)
            {
                this.enviados = 0;
                this.reintentos = 0;
                this.recibidosOK = 0;
                this.crcError = 0;
            }
        }

        public double Enviados
        {
            get
            {
                double toReturn = 0;
                lock (block)
                {
                    toReturn = enviados;
                }
                return toReturn;
            }

            set 
            {
                lock (block)
                {
                    this.enviados = value;
                }
            }
        }

        public double Reintentos
        {
            get
            {
                double toReturn = 0;
                lock (block)
                {
                    toReturn = reintentos;
                }
                return toReturn;
            }
            set
            {
                lock (block)
                {
                    reintentos = value;
                }
            }
        }

        public double RecibidosOk
        {
            get
            {
                double toReturn = 0;
                lock (block)
                {
                    toReturn = recibidosOK;
                }
                return toReturn;
            }
            set 
            {
                lock (block)
                {
                    this.recibidosOK = value;
                }
            }
        }

        public double CrcError
        {
            get
            {
                double toReturn = 0;
                lock (this.block)
                {
                    toReturn = this.crcError;
                }
                return toReturn;
            }
            set
            {
                lock (this.block)
                {
                    this.crcError = value;
                }
            }
        }

        public double Eficiencia
        {
            // Example: RecibidosOk 45 and Enviados 50 give 90. With Enviados at zero, double
            // division gives NaN when the counter is also zero and positive infinity for a
            // positive counter.
            get { return (this.RecibidosOk / this.Enviados) * 100; }
        }

        public double PorcentajeReintentos
        {
            get { return (this.Reintentos / this.Enviados) * 100; }
        }

        public double PorcentajeErrorCrc
        {
            get { return (this.CrcError / this.Enviados) * 100; }
        }
    }
}
