using System;
using Correctoras.src.forms;
using Correctoras.properties.culture;
using Correctoras.src;
using Correctoras.src.drivers;
using Correctoras.src.core.Frames;

namespace Correctoras.src.core
{
    public enum ReporteCodigoError { Ninguno, ErrorArchivoReporte }

    public delegate void ReporteComienzo(Reporte r);
    public delegate void ReporteError(ReporteCodigoError c, Reporte r);
    public delegate void ReporteFin(Reporte r);
    public delegate void ReporteNuevaLinea(String linea, Reporte r);
}
