#!/usr/bin/env python3
"""Stand-in for the gas volume corrector at the far end of the serial line (the device side).

Stands in for the UCV-117 (firmware 1.03, 1.05, 2.00), CFI-117 3.1, CVT-117 1.00, UCV-217 1.00
and CFI-103 2.5 correctors. It answers the protocol of the program's models (src/core/UCV_117.cs,
src/core/ModelUCV/*, src/core/ModelCFI/*) on the device end of the socat pty pair that
stubs/equipo.sh starts. Python 3 standard library only.

    equipo.py MODEL DEVICE     serve MODEL on the pty DEVICE (until killed)
    equipo.py MODEL            check the model name
    equipo.py --modelos        list the models

Memory: one byte image per read function (the payload between the function byte and the trailer).
A write stores its payload into the paired read image and answers [func, 0x06]; a write of the
wrong length answers [func, 0x15]. Login compares the password with the one in the 0x03 image
(default CLAVE below, or $EQUIPO_CLAVE; CVT-117/UCV-217 operator: CLAVE_OPERADOR) and refuses with
0x15. The clock is the host clock plus the offset that 0x0E sets. Sensor readings come from the
calibration curve images; histories, pointers, events and alarms are built from the clock.
"""
import math
import os
import select
import struct
import sys
import time
import tty
from datetime import datetime, timedelta

ACK, NAK = 0x06, 0x15
CLAVE = os.environ.get('EQUIPO_CLAVE', '12345678').encode('ascii')[:8]
CLAVE_OPERADOR = b'87654321'
EPOCA = datetime(2000, 1, 1)
SILENCIO = 0.05          # a request ends after 50 ms without bytes (the client sends 1 byte / 5 ms)
DESCARTE = 0.3           # an invalid request is dropped (no answer) after 300 ms without bytes

CROMA = (1.442, 0.566, 0, 0, 0, 95.032, 2.546, 0.293, 0.04, 0.047, 0.009, 0.008, 0.004, 0.002, 0.001,
         0, 0, 0.01, 0, 0, 0)          # N2 CO2 H2S H2O He CH4 C2H6 C3H8 iC4 nC4 iC5 nC5 C6..C10 O2 CO H2 Ar
ADC5 = (10000, 20000, 30000, 40000, 50000)
CURVA_T = (-20, 0, 20, 40, 60) + ADC5       # 5 f32 values + 5 u16 ADC (Calibracion.ToByteArray)
CURVA_P = (0, 2.5, 5, 7.5, 10) + ADC5
CURVA_DP = (0, 500, 1000, 1500, 2000) + ADC5


def lrc(b):
    return -sum(b) & 0xFF


def crc16(b):
    """Utilidades.crc: CRC-16 poly 0x8005, init 0, not reflected; high byte first."""
    c = 0
    for x in b:
        c ^= x << 8
        for _ in range(8):
            c = ((c << 1) ^ 0x8005 if c & 0x8000 else c << 1) & 0xFFFF
    return bytes((c >> 8, c & 0xFF))


def fecha_f(d):                      # MMDDYY as f32
    return float(d.month * 10000 + d.day * 100 + d.year % 100)


def hora_f(d):                       # HHMMSS as f32 (0x0E / 0x0F)
    return float(d.hour * 10000 + d.minute * 100 + d.second)


def hora_reg(d):                     # HHMM.SS as f32 (records)
    return d.hour * 100 + d.minute + d.second / 100.0


def tipo_sensor(b):                  # UCV-217 0x02 sends "Relativo"/"Absoluto"; 0x03 holds 0 / 0xFF
    return b'\x00' if b.strip(b'\0 ').lower().startswith(b'rel') else b'\xff'


# ---------------------------------------------------------------------------------------------
# Model tables. Offsets "at" are frame offsets (@1 = first byte after the function byte).
#   img       read code -> payload size (LRC models check the frame length = size + 2)
#   ini       (code, at, struct format, values...) defaults of the images
#   esc       write code -> (read image, [(at, n[, conversion]), ...]) consumed in order
#   cal       calibration write -> (curve image, calibration event subtype); 30 or 60 B; an image
#             of >= 60 B keeps the previous curve in its second half (CalibracionHistorica)
#   sensores  read code -> (curve image, @frozen byte or None, ADC of the simulated input)
#   congelar  code -> (sensor, freeze?)   reset: code -> (image, at, n) set to 0
#   act       (code, fields of 0x06): f32 names, NAME:I = u32, _ = 4 reserved bytes
#   hist      diario/horario: (slots, {code: records per answer}); campos: f32 fields of a record
#   indexados write code -> (read code, count, record size, default after the index byte)
# ---------------------------------------------------------------------------------------------
ACT_UCV = 'P T Qc Q Fpv HV SG VcProy VcH VH Bat VcD VD VcY VY TotC:I TotU:I TotCM:I TotUM:I VProy Ftot Fp Ft _'
CAMPOS_UCV = 'fecha hora min pulsos P T Vc V TotC TotU Ftot Fp Ft Fpv2 Bat'
CAMBIOS_UCV = {1: (1, 'f'), 2: (5, 'f'), 6: (9, 'f'), 9: (13, 'f'), 11: (17, 'f'), 3: (57, 'f'), 10: (61, 'B')}
CONGELAR_TP = {0x14: (0x07, True), 0x15: (0x07, False), 0x16: (0x08, True), 0x17: (0x08, False)}
ALARMAS_6 = [(0x42, 1, '<12f', 0, -20, 0, 0, 0, 0, 10, 60, 1000, 1000, 24000, 1000),   # min, max of P T Qstd Qact Vd Vh
             (0x42, 49, '6B', 30, 31, 32, 33, 34, 35)]                                 # states: normal
SALIDAS = {0x36: (0x30, [(1, 6)]), 0x37: (0x31, [(1, 6)])}

UCV103 = dict(
    nombre='UCV-117 1.03', trama='LRC', acepta=('LRC',),
    img={0x03: 76, 0x05: 88, 0x06: 96, 0x07: 7, 0x08: 7, 0x0D: 8, 0x11: 30, 0x13: 30, 0x30: 6, 0x31: 6,
         0x42: 54, 0x51: 23},
    esc={**SALIDAS, 0x02: (0x03, [(1, 61)]), 0x04: (0x05, [(1, 84)]), 0x0C: (0x0D, [(1, 8)]),
                         0x43: (0x42, [(1, 48)]), 0x52: (0x51, [(1, 23)]), 0x53: (0x06, [(61, 16)])},
    cal={0x10: (0x11, 1), 0x12: (0x13, 2)},
    sensores={0x07: (0x11, 7, 27500), 0x08: (0x13, 7, 24000)},
    congelar=CONGELAR_TP, reset={0x50: (0x06, 61, 16)}, act=(0x06, ACT_UCV),
    cfg=dict(PB=1, TB=5, HC=9, KF=13, Patm=57), cambios=CAMBIOS_UCV, claves=[(21, ACK)],
    hist=dict(diario=(120, {0x0A: 1, 0x2A: 4, 0x4A: 12}), horario=(2880, {0x0B: 1, 0x2B: 4, 0x4B: 12}),
              campos=CAMPOS_UCV),
    croma={}, eventos=0x29, alarmas=0x2C, indexados={},
    cod_alarmas=[30, 20, 31, 21, 30, 40, 32, 22, 34, 44, 36, 26],
    ini=[(0x03, 1, '<5f', 1.01325, 15.0, 6.0, 100.0, 0.0), (0x03, 21, '8s', CLAVE),
         (0x03, 29, '24s', b'UCV-117 equipo'), (0x03, 53, '<2fB', 1.03, 1.01325, 0),
         (0x05, 1, '<21f', *CROMA), (0x06, 61, '<4I', 125000, 120000, 2500, 2400),
         (0x0D, 1, '8B', 1, 5, 0, 1, 0, 1, 1, 0xFF), (0x11, 1, '<5f5H', *CURVA_T), (0x13, 1, '<5f5H', *CURVA_P),
         (0x30, 1, '<fH', 1.0, 1), (0x31, 1, '<fH', 1.0, 1),
         *ALARMAS_6,
         (0x51, 1, '23B', *[1] * 23)])

# UCV-117 1.05 (UCV_117_Ver01): the 1.03 functions plus the auxiliary pressure 0x18-0x1C, 0x1E,
# 0x1F, with the layouts UCV_117_Ver01.cs reads.
AUX = dict(
    img={0x1B: 30, 0x1C: 7, 0x1F: 8},   # 0x1B 5 f32 + 5 u16 ADC; 0x1C value f32, ADC u16, frozen; 0x1F zero, span f32
    cal={0x1A: (0x1B, 2)}, esc={0x1E: (0x1F, [(1, 8)])},
    sensores={0x1C: (0x1B, 7, 20000)}, congelar={0x18: (0x1C, True), 0x19: (0x1C, False)},
    hist=dict(campos=CAMPOS_UCV + ' PAux'),      # 16 history columns (Ver02.reasignarUnidadesBase)
    ini=[(0x1B, 1, '<5f5H', *CURVA_P), (0x1F, 1, '<2f', 0.0, 1.0)])


def deriva(base, *extras, **cambios):
    """Copy of a model with dict entries updated, ini appended (ini_fuera: codes whose base ini is dropped)."""
    m = {k: v.copy() if isinstance(v, (dict, list)) else v for k, v in base.items()}
    for c in extras + (cambios,):
        m['ini'] = [i for i in m['ini'] if i[0] not in c.get('ini_fuera', ())]
        for k, v in c.items():
            if k == 'ini':
                m[k] = m[k] + v
            elif isinstance(v, dict) and isinstance(m.get(k), dict):
                m[k].update(v)
            else:
                m[k] = v
    return m


UCV105 = deriva(UCV103, AUX, nombre='UCV-117 1.05', ini=[(0x03, 53, '<f', 1.05)])

UCV200 = deriva(
    UCV105, nombre='UCV-117 2.00',
    img={0x03: 63, 0x05: 92, 0x06: 108, 0x42: 66, 0x51: 26, 0x55: 4, 0x57: 4},
    esc={0x02: (0x03, [(1, 63)]), 0x04: (0x05, [(1, 88)]), 0x43: (0x42, [(1, 56), (65, 2)]),
         0x52: (0x51, [(1, 26)]), 0x56: (0x55, [(1, 4)]), 0x58: (0x57, [(1, 4)])},
    act=(0x06, ACT_UCV + ' PAux TotCMA:I TotUMA:I'),
    cod_alarmas=UCV103['cod_alarmas'] + [0x25, 0x1B, 0x26, 0x30],
    ini=[(0x03, 53, '<f', 2.0), (0x03, 62, '2B', 0, 0), (0x05, 85, '<f', 0.58), (0x06, 101, '<2I', 2300, 2200),
         (0x42, 1, '<14f', 0, -20, 0, 0, 0, 0, 0, 10, 60, 1000, 1000, 24000, 1000, 10),
         (0x42, 57, '10B', 30, 31, 32, 33, 34, 35, 0x25, 0x26, 0, 0), (0x51, 1, '26B', *[1] * 26)])

CVT117 = deriva(
    UCV200, nombre='CVT-117 1.00', trama='CRC', acepta=('CRC',), ini_fuera={0x03},
    img={0x03: 130, 0x21: 132, 0x27: 81},
    esc={0x02: (0x03, [(1, 86)]), 0x20: (0x21, [(1, 132)]), 0x26: (0x27, [(1, 81)])},
    indexados={0x22: (0x23, 5, 53, b''), 0x24: (0x25, 2, 68, b'\x80')},   # contacts N / SIM N (ACT 128 = no)
    cfg=dict(Patm=21), cambios={3: (21, 'f'), 10: (25, 'B')}, claves=[(62, 1), (70, 0)],
    ini=[(0x03, 1, '<6f5B', 1.01325, 15.0, 6.0, 100.0, 0.0, 1.01325, 0, 0, 0, 0, 0),
         (0x03, 30, '32s', b'CVT-117 equipo'), (0x03, 62, '8s8s', CLAVE, CLAVE_OPERADOR),
         (0x03, 79, '<3i16s12s12s', 1234, 4321, 1001, b'CVT-117', b'1.00', b'1.0'),
         *[(0x21, 1 + 22 * i, '6B16s', i, 0, 0, 0, 0, 0, b' ' * 16) for i in range(6)],
         (0x27, 1, '<4B64sHBH5BhB', 0, 0, 0, 0, b'', 80, 0, 60, 0, 0, 5, 3, 3, 60, 30)])

UCV217 = deriva(
    UCV200, nombre='UCV-217 1.00', trama='CRC', acepta=('CRC', 'LRC'),
    img={0x03: 74, 0x1B: 60},
    esc={0x02: (0x03, [(1, 20), (29, 24), (21, 8), (64, 8), (73, 2), (53, 4), (72, 8, tipo_sensor),
                       (57, 4), (61, 1), (62, 1), (63, 1)])},
    claves=[(21, ACK), (64, ACK)],
    ini=[(0x03, 29, '24s', b'UCV-217 equipo'), (0x03, 53, '<f', 1.0), (0x03, 64, '<8sBh', CLAVE_OPERADOR, 0, 1001),
         (0x1B, 31, '<5f5H', *CURVA_P)])

CFI117 = dict(
    nombre='CFI-117 3.1', trama='LRC', acepta=('LRC',),
    img={0x03: 61, 0x05: 88, 0x06: 52, 0x07: 6, 0x08: 6, 0x0D: 6, 0x11: 30, 0x13: 30, 0x30: 6, 0x31: 6, 0x42: 54},
    esc={**SALIDAS, 0x02: (0x03, [(1, 61)]), 0x04: (0x05, [(1, 84)]), 0x0C: (0x0D, [(1, 6)]),
                         0x43: (0x42, [(1, 48)])},
    cal={0x10: (0x11, 1), 0x12: (0x13, 2)},
    sensores={0x07: (0x11, None, 27500), 0x08: (0x13, None, 24000)},
    congelar=CONGELAR_TP, reset={}, act=(0x06, 'P T Qc Q Fpv HV SG VcProy VcH VH _ VcD VD'),
    cfg=UCV103['cfg'], cambios=CAMBIOS_UCV, claves=[(21, ACK)],
    hist=dict(diario=(35, {0x0A: 1, 0x2A: 4, 0x4A: 12}), horario=(840, {0x0B: 1, 0x2B: 4, 0x4B: 12}),
              campos='fecha hora min pulsos P T Vc V HV SG'),
    croma={}, eventos=0x29, alarmas=0x2C, indexados={}, cod_alarmas=UCV103['cod_alarmas'],
    ini=[(0x03, 1, '<5f', 1.01325, 15.0, 6.0, 100.0, 0.0), (0x03, 21, '8s', CLAVE),
         (0x03, 29, '24s', b'CFI-117 equipo'), (0x03, 53, '<2fB', 3.1, 1.01325, 0),
         (0x05, 1, '<21f', *CROMA), (0x0D, 1, '6B', 1, 5, 0, 1, 0, 0xFF),
         (0x11, 1, '<5f5H', *CURVA_T), (0x13, 1, '<5f5H', *CURVA_P), (0x30, 1, '<fH', 1.0, 1), (0x31, 1, '<fH', 1.0, 1),
         *ALARMAS_6])

CFI103 = dict(
    nombre='CFI-103 2.5', trama='LRC', acepta=('LRC',),
    img={0x03: 61, 0x05: 89, 0x06: 48, 0x07: 7, 0x08: 7, 0x24: 7, 0x0D: 5, 0x23: 24,
         0x11: 60, 0x13: 61, 0x1B: 60, 0x21: 8, 0x1F: 8, 0x1D: 8},
    esc={0x02: (0x03, [(1, 61)]), 0x04: (0x05, [(1, 84)]), 0x0C: (0x0D, [(1, 5)]), 0x22: (0x23, [(1, 24)]),
         0x20: (0x21, [(1, 8)]), 0x1E: (0x1F, [(1, 8)]), 0x1C: (0x1D, [(1, 8)])},
    cal={0x10: (0x11, 1), 0x12: (0x13, 2), 0x1A: (0x1B, 3)},
    sensores={0x07: (0x11, 7, 27500), 0x08: (0x13, 7, 24000), 0x24: (0x1B, 7, 30000)},
    congelar={**CONGELAR_TP, 0x18: (0x24, True), 0x19: (0x24, False)}, reset={},
    act=(0x06, 'P T QcD Qc9300D Fpv HV SG VcH Vc9300H DP VcD Vc9300D'),
    cfg=dict(PB=1, TB=5, HC=9, Patm=53),
    cambios={1: (1, 'f'), 2: (5, 'f'), 6: (9, 'f'), 7: (13, 'f'), 8: (17, 'f'), 3: (53, 'f'), 5: (57, 'f'),
             4: (61, 'B')},
    claves=[(21, ACK)],
    hist=dict(diario=(35, {0x0A: 1, 0x2A: 4}), horario=(840, {0x0B: 1, 0x2B: 4}),
              campos='fecha hora min DP P T Vc Vc9300 HV SG',
              croma='fecha hora N2 CH4 CO2 C2 C3 iC4 nC4 iC5 nC5 C6 C7 Fpv'),
    croma={0x27: 'diario', 0x28: 'horario'}, eventos=0x29, alarmas=0x2C, indexados={},
    cod_alarmas=[2, 1, 8, 7, 11, 10, 5, 4, 2, 3],
    ini=[(0x03, 1, '<5f', 1.01325, 15.0, 6.0, 50.0, 100.0), (0x03, 21, '8s', CLAVE),
         (0x03, 29, '16s', b'CFI-103 equipo'), (0x03, 45, '<I3fB', 1001, 2.5, 1.01325, 10.0, 0),
         (0x05, 1, '<21f', *CROMA), (0x0D, 1, '5B', 1, 5, 0, 1, 0),
         (0x23, 1, '<6B4H2f2B', 1, 5, 0, 1, 0, 10, 60, 0, 0, 0, 100.0, 0.0, 0, 1),
         *[(c, at, '<5f5H', *cv) for c, cv in ((0x11, CURVA_T), (0x13, CURVA_P), (0x1B, CURVA_DP)) for at in (1, 31)],
         *[(c, 1, '<2f', 0.0, 1.0) for c in (0x21, 0x1F, 0x1D)]])

MODELOS = {'ucv1171.03': UCV103, 'ucv1171.05': UCV105, 'ucv1172.00': UCV200, 'cfi1173.1': CFI117,
           'cvt1171.00': CVT117, 'ucv2171.00': UCV217, 'cfi1032.5': CFI103}
# Background events (type, subtype): calibration T, calibration P, date/time change, restart.
CICLO_EVENTOS = [(2, 1), (2, 2), (1, 12), (3, 1)]


def normalizar(nombre):
    return ''.join(c for c in nombre.lower() if c.isalnum() or c == '.')


def formato(campos):
    """'P T:I _' -> [(name, struct code, frame offset)] and the total size."""
    r, at = [], 1
    for t in campos.split():
        n, _, k = t.partition(':')
        r.append((n, '4x' if n == '_' else '<' + (k or 'f'), at))
        at += 4
    return r, at - 1


class Equipo:
    def __init__(self, m):
        self.m = m
        self.img = {c: bytearray(n) for c, n in m['img'].items()}
        for c, at, fmt, *v in m['ini']:
            struct.pack_into(fmt, self.img[c], at - 1, *v)
        self.delta = timedelta(0)
        self.congelados = set()
        self.indice = {r: {n: bytearray([n]) + d + bytes(t - 1 - len(d)) for n in range(1, k + 1)}
                       for r, k, t, d in m['indexados'].values()}
        ahora = self.reloj()
        t0 = ahora.replace(minute=0, second=0, microsecond=0)
        self.eventos = [(ahora, 0.0, 0.0, 3, 1)] + [
            (t0 - timedelta(hours=9 * (i + 1)), 0.0, 0.0) + CICLO_EVENTOS[i % 4] for i in range(23)]
        cods = m['cod_alarmas']
        self.alarmas = [(t0 - timedelta(hours=5 * (i + 1)), cods[i % len(cods)]) for i in range(40)]
        self.func = {0x01: self.login, 0x0E: self.poner_reloj, 0x0F: self.leer_reloj, 0x09: self.punteros,
                     m['eventos']: self.pagina_eventos, m['alarmas']: self.pagina_alarmas}
        tablas = [(m['img'], self.leer), (m['sensores'], self.leer_sensor), ({m['act'][0]: 0}, self.leer_actuales),
                  (m['esc'], self.escribir), (m['cal'], self.escribir_cal), (m['congelar'], self.congelar),
                  (m['reset'], self.resetear), (m['croma'], self.historico_croma),
                  (m['indexados'], self.escribir_indexado), (self.indice, self.leer_indexado)]
        tablas += [(m['hist'][t][1], self.historico) for t in ('diario', 'horario')]
        for tabla, f in tablas:
            self.func.update(dict.fromkeys(tabla, f))

    # -- memory helpers ----------------------------------------------------------------------
    def reloj(self):
        return datetime.now() + self.delta

    def cfg(self, nombre, defecto):
        at = self.m['cfg'].get(nombre)
        v = struct.unpack_from('<f', self.img[0x03], at - 1)[0] if at else defecto
        return v if math.isfinite(v) and v != 0 else defecto

    def medida(self, sensor, ts):
        """Value of a sensor at time ts: its simulated ADC through the 5-point curve of its image."""
        if sensor not in self.m['sensores']:
            return 0.0
        adc, c = self.adc(sensor, ts), self.img[self.m['sensores'][sensor][0]]
        pts = sorted(dict(zip(struct.unpack_from('<5H', c, 20), struct.unpack_from('<5f', c, 0))).items())
        if len(pts) < 2:
            return pts[0][1]
        i = next((i for i in range(len(pts) - 2) if adc <= pts[i + 1][0]), len(pts) - 2)
        (a0, v0), (a1, v1) = pts[i], pts[i + 1]
        return v0 + (v1 - v0) * (adc - a0) / (a1 - a0)

    def adc(self, sensor, ts):
        return self.m['sensores'][sensor][2] + int(60 * math.sin((ts - EPOCA).total_seconds() / 600.0))

    def valor_sensor(self, sensor):
        if sensor not in self.m['sensores']:
            return 0.0
        self.actualizar_sensor(sensor)
        return struct.unpack_from('<f', self.img[sensor], 0)[0]

    def actualizar_sensor(self, sensor):      # a frozen value stays; its ADC stays live (for calibrating)
        t = self.reloj()
        if sensor not in self.congelados:
            struct.pack_into('<f', self.img[sensor], 0, self.medida(sensor, t))
        struct.pack_into('<H', self.img[sensor], 4, self.adc(sensor, t))

    def hora_contrato(self):
        h = self.cfg('HC', 0.0)
        return int(h) if 0 <= h < 24 else 0

    def vivos(self, ts, actual=False):
        """Instantaneous values at ts (current sensor images when actual)."""
        sens = self.valor_sensor if actual else (lambda s: self.medida(s, ts))
        P, T = sens(0x08), sens(0x07)
        Fp = (P + self.cfg('Patm', 1.01325)) / self.cfg('PB', 1.01325)
        Ft = (273.15 + self.cfg('TB', 15.0)) / (273.15 + T)
        Fpv = 1.0021
        Ftot = Fp * Ft * Fpv * Fpv
        Q = 10.0 * (1 + 0.25 * math.sin(2 * math.pi * (ts.hour + ts.minute / 60.0) / 24))
        Qc, HV = Q * Ftot, 38.0
        hh = ts.minute / 60.0 + ts.second / 3600.0
        hd = (ts.hour - self.hora_contrato()) % 24 + hh
        return dict(P=P, T=T, DP=sens(0x24), PAux=sens(0x1C), Q=Q, Qc=Qc, QcD=Qc * 24, Qc9300D=Qc * 24 * HV / 38.94,
                    Fp=Fp, Ft=Ft, Fpv=Fpv, Fpv2=Fpv * Fpv, Ftot=Ftot, HV=HV, SG=0.58, Bat=3.6,
                    VcProy=Qc * 24, VProy=Q * 24, VcH=Qc * hh, VH=Q * hh, VcD=Qc * hd, VD=Q * hd, VcY=Qc * 24,
                    VY=Q * 24, Vc9300H=Qc * hh * HV / 38.94, Vc9300D=Qc * hd * HV / 38.94)

    def evento(self, tipo, subtipo, antes=0.0, despues=0.0):
        self.eventos.insert(0, (self.reloj(), antes, despues, tipo, subtipo))

    # -- functions: each gets the request payload and returns the answer payload (None: no answer)
    def login(self, c, d):
        clave = bytes(d).rstrip(b'\0 ')
        for at, rol in self.m['claves']:
            if clave == bytes(self.img[0x03][at - 1:at + 7]).rstrip(b'\0 '):
                return bytes([rol])
        return bytes([NAK])

    def poner_reloj(self, c, d):
        try:
            h, f = (int(round(x)) for x in struct.unpack_from('<2f', d, 0))
            nuevo = datetime(2000 + f % 100, f // 10000, f // 100 % 100, h // 10000, h // 100 % 100, h % 100)
        except (struct.error, ValueError, OverflowError):
            return bytes([NAK])
        antes = fecha_f(self.reloj())
        self.delta = nuevo - datetime.now()
        self.evento(1, 12, antes, fecha_f(nuevo))
        return bytes([ACK])

    def leer_reloj(self, c, d):
        t = self.reloj()
        return struct.pack('<2f', hora_f(t), fecha_f(t))

    def leer(self, c, d):
        return bytes(self.img[c])

    def leer_sensor(self, c, d):
        self.actualizar_sensor(c)
        return bytes(self.img[c])

    def leer_actuales(self, c, d):
        campos, _ = formato(self.m['act'][1])
        v = self.vivos(self.reloj(), actual=True)
        for n, k, at in campos:
            if n in v:
                struct.pack_into(k, self.img[c], at - 1, v[n])
        return bytes(self.img[c])

    def escribir(self, c, d):
        destino, trozos = self.m['esc'][c]
        if len(d) != sum(t[1] for t in trozos):
            return bytes([NAK])
        antes, pos = bytes(self.img[destino]), 0
        for at, n, *conv in trozos:
            b = conv[0](d[pos:pos + n]) if conv else d[pos:pos + n]
            self.img[destino][at - 1:at - 1 + len(b)] = b
            pos += n
        if c == 0x02:
            for sub, (at, k) in self.m['cambios'].items():
                a, b = (struct.unpack_from('<' + k, x, at - 1)[0] for x in (antes, self.img[destino]))
                if a != b:
                    self.evento(1, sub, float(a), float(b))
        return bytes([ACK])

    def escribir_cal(self, c, d):
        destino, sub = self.m['cal'][c]
        if len(d) not in (30, 60):
            return bytes([NAK])
        im = self.img[destino]
        if len(im) >= 60:
            im[30:60] = im[0:30]
        im[0:30] = d[:30]
        self.evento(2, sub)
        return bytes([ACK])

    def congelar(self, c, d):
        sensor, si = self.m['congelar'][c]
        if si:
            self.actualizar_sensor(sensor)
            if len(d) >= 4:                    # CFI-103 sends the value to freeze at (f32)
                struct.pack_into('<f', self.img[sensor], 0, struct.unpack_from('<f', d, 0)[0])
            self.congelados.add(sensor)
        else:
            self.congelados.discard(sensor)
        at = self.m['sensores'][sensor][1]
        if at:
            self.img[sensor][at - 1] = 0xFF if si else 0
        return bytes([ACK])

    def resetear(self, c, d):
        destino, at, n = self.m['reset'][c]
        self.img[destino][at - 1:at - 1 + n] = bytes(n)
        return bytes([ACK])

    def escribir_indexado(self, c, d):
        lectura, k, t, _ = self.m['indexados'][c]
        if len(d) != t or not 1 <= d[0] <= k:
            return bytes([NAK])
        self.indice[lectura][d[0]][:] = d
        return bytes([ACK])

    def leer_indexado(self, c, d):
        return bytes(self.indice[c].get(d[0] if d else 1, bytes(1)))

    def ultimo(self, tipo):
        """(newest slot, its time) of a history buffer, from the clock."""
        n = self.m['hist'][tipo][0]
        ahora = self.reloj()
        if tipo == 'horario':
            t = ahora.replace(minute=0, second=0, microsecond=0)
            return int((t - EPOCA).total_seconds() // 3600) % n, t
        t = ahora.replace(hour=self.hora_contrato(), minute=0, second=0, microsecond=0)
        if t > ahora:
            t -= timedelta(days=1)
        return t.toordinal() % n, t

    def registro(self, tipo, slot, campos):
        n = self.m['hist'][tipo][0]
        nuevo, t = self.ultimo(tipo)
        horas = 1 if tipo == 'horario' else 24
        k = (nuevo - slot) % n
        ts = t - timedelta(hours=horas * k)
        v = self.vivos(ts)
        V = v['Q'] * horas
        tot = {}
        if self.m['reset']:                   # UCV family: totals u32 at 0x06 @61
            tot = dict(zip(('TotC', 'TotU'), struct.unpack_from('<2I', self.img[0x06], 60)))
        croma = dict(zip('N2 CO2 H2S H2O He CH4 C2 C3 iC4 nC4 iC5 nC5 C6 C7'.split(),
                         struct.unpack_from('<14f', self.img[0x05], 0)))
        v.update(croma, fecha=fecha_f(ts), hora=hora_reg(ts), min=60.0 * horas, V=V, Vc=V * v['Ftot'],
                 pulsos=V * self.cfg('KF', 1.0), Vc9300=V * v['Ftot'] * v['HV'] / 38.94,
                 TotU=max(0.0, tot.get('TotU', 0) - k * V), TotC=max(0.0, tot.get('TotC', 0) - k * V * v['Ftot']))
        nombres = self.m['hist'][campos].split()
        return struct.pack('<%df' % len(nombres), *(v.get(x, 0.0) for x in nombres))

    def historico(self, c, d):
        tipo = 'diario' if c in self.m['hist']['diario'][1] else 'horario'
        s = struct.unpack_from('<h', bytes(d) + bytes(2), 0)[0]
        return b''.join(self.registro(tipo, s + i, 'campos') for i in range(self.m['hist'][tipo][1][c]))

    def historico_croma(self, c, d):
        return self.registro(self.m['croma'][c], struct.unpack_from('<h', bytes(d) + bytes(2), 0)[0], 'croma')

    def punteros(self, c, d):
        return struct.pack('<2h', *((self.ultimo(t)[0] + 1) % self.m['hist'][t][0] for t in ('diario', 'horario')))

    def pagina(self, d, lista, empaquetar):
        p = max(struct.unpack_from('<h', bytes(d) + bytes(2), 0)[0], 0)
        vacio = struct.pack('<f14x', 10100.0)          # 01/01/00: the client shows no date
        return b''.join(empaquetar(*lista[i]) if i < len(lista) else vacio for i in range(12 * p, 12 * p + 12))

    def pagina_eventos(self, c, d):
        return self.pagina(d, self.eventos,
                           lambda t, a, b, ti, s: struct.pack('<4f2B', fecha_f(t), hora_reg(t), a, b, ti, s))

    def pagina_alarmas(self, c, d):
        return self.pagina(d, self.alarmas, lambda t, cod: struct.pack('<2f9xB', fecha_f(t), hora_reg(t), cod))

    # -- framing -----------------------------------------------------------------------------
    def atender(self, trama):
        """Answer frame for a request frame, or None (bad trailer, unknown function)."""
        datos = None
        for t in self.m['acepta']:
            if t == 'CRC' and len(trama) >= 3 and crc16(trama[:-2]) == trama[-2:]:
                datos = trama[1:-2]
            elif t == 'LRC' and len(trama) >= 2 and lrc(trama) == 0:
                datos = trama[1:-1]
            if datos is not None:
                break
        f = self.func.get(trama[0]) if datos is not None else None
        r = f(trama[0], datos) if f else None
        if r is None:
            return None
        r = bytes([trama[0]]) + r
        return r + (crc16(r) if self.m['trama'] == 'CRC' else bytes([lrc(r)]))

    def servir(self, ruta):
        fd = os.open(ruta, os.O_RDWR | os.O_NOCTTY)
        tty.setraw(fd)
        print('%s: %d functions %s on %s' % (self.m['nombre'], len(self.func),
              ' '.join('%02X' % c for c in sorted(self.func)), ruta), file=sys.stderr, flush=True)
        buf, ultimo = b'', 0.0
        while True:
            if select.select([fd], [], [], SILENCIO if buf else None)[0]:
                leido = os.read(fd, 4096)
                if not leido:
                    return
                buf, ultimo = buf + leido, time.monotonic()
                continue
            r = self.atender(buf)
            if r is None and time.monotonic() - ultimo < DESCARTE:
                continue                       # maybe an incomplete request: wait for the rest
            print('%s <- %s -> %s' % (self.reloj().strftime('%H:%M:%S'), buf[:12].hex(),
                  r[:12].hex() + ('.. (%d B)' % len(r) if len(r) > 12 else '') if r else 'no answer'),
                  file=sys.stderr, flush=True)
            if r:
                os.write(fd, r)
            buf = b''

def main(argv):
    if len(argv) < 2 or argv[1].startswith('-'):
        print(__doc__.split('\n\n')[2] + '\nModels: ' + ', '.join(m['nombre'] for m in MODELOS.values()))
        return 0 if len(argv) > 1 and argv[1] == '--modelos' else 2
    m = MODELOS.get(normalizar(argv[1]))
    if m is None:
        print('unknown model %r; models: %s' % (argv[1], ', '.join(x['nombre'] for x in MODELOS.values())),
              file=sys.stderr)
        return 2
    if len(argv) == 2:
        print(m['nombre'])
        return 0
    Equipo(m).servir(argv[2])


if __name__ == '__main__':
    sys.exit(main(sys.argv))
