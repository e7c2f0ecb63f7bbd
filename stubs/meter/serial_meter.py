#!/usr/bin/env python3
"""Stand-in for the glucose meters the program downloads from: a serial meter on a
pseudo-terminal, or the dump file that the USB meter stand-in reads.

It plays one meter kind, built from the readings it is given, in the byte layout that Form1's
decoders and myRS232's end checks read:
  19200          memory dump, 752 bytes (--ok9p: 3032), records in a ring of 6-byte slots
  9600_GALROVIK  waits for the 8 request bytes, then a 6-byte header and 11 bytes a record
  9600, 1200_RBOKA  text: \\x01Glucose\\r\\n\\x02, one "n,yyyy,mm,dd,hh,mm,value,unit" line a
                 record, then \\x03\\x04
  1200           the count as two decimal digits, low digit first, then 10 bytes a record
  usb            writes the 9600 text to the file named by --out or $DMA_USB_METER_DUMP, and exits

Readings are "YYYY-MM-DD,HH:MM,VALUE" (mg/dL; the 9600 kinds send VALUE as written, with --unit),
on the command line or one a line in a file (-f). The slave path is printed, and --link makes a
symlink to it for the program's MyMeterPort setting. The program needs the LD_PRELOAD library
ptyfix.so (ptyfix.c) to open a pty. Each time the program opens the port the meter sends its
memory; --once stops after the first download.

  python3 serial_meter.py 19200 --link /tmp/meter --start 118 2024-03-05,08:30,120 ...
"""
import argparse
import os
import pty
import select
import sys
import time
import tty
from datetime import datetime

GALROVIK_REQUEST = bytes([0xAE, 0xC4, 0x00, 0x00, 0x00, 0x01, 0x01, 0x73])


def parse_reading(text):
    day, hm, value = [p.strip() for p in text.split(",")]
    return datetime.strptime(day + " " + hm, "%Y-%m-%d %H:%M"), value


def hour12(when):
    h = when.hour % 12
    return 12 if h == 0 else h


def dump19200(readings, ok9p, start):
    size, slots = (3032, 500) if ok9p else (752, 120)
    if len(readings) > slots or not 0 <= start < slots:
        sys.exit("at most %d readings, start slot 0 to %d" % (slots, slots - 1))
    buf = bytearray(size)
    buf[3] = 3
    n = len(readings)
    buf[11], buf[12] = n & 0xFF, n >> 8 if ok9p else 0
    buf[20], buf[21] = start & 0xFF, start >> 8 if ok9p else 0
    for i, (when, value) in enumerate(readings):
        v = int(float(value))
        at = 24 + 6 * ((start + i) % slots)
        # year after 2000 with the PM flag on top; month and 12-hour hour; day; minute; value
        buf[at:at + 6] = bytes([(when.year - 2000) | (0x80 if when.hour >= 12 else 0),
                                (when.month << 4) | hour12(when), when.day, when.minute,
                                v >> 8, v & 0xFF])
    buf[size - 8] = 250
    buf[size - 1] = 248
    return bytes(buf)


def galrovik(readings):
    n = len(readings)
    out = bytearray([0xAE, 0xC4, 0, n // 10, n % 10, 0])
    for when, value in readings:
        v = int(float(value))
        out += bytes([when.year - 2000, when.month, when.day, when.hour, when.minute,
                      v >> 8, v & 0xFF, 0, 0, 0, 0])
    return bytes(out)


def text9600(readings, unit):
    lines = ["%d,%04d,%02d,%02d,%02d,%02d,%s,%s\r\n" % (i + 1, w.year, w.month, w.day, w.hour,
                                                      w.minute, value, unit)
             for i, (w, value) in enumerate(readings)]
    return ("\x01Glucose\r\n\x02" + "".join(lines) + "\x03\x04").encode("ascii")


def dump1200(readings):
    n = len(readings)
    if n > 99:
        sys.exit("at most 99 readings")
    out = bytearray([n % 10, n // 10])
    for when, value in readings:
        v = int(float(value))
        out += bytes([when.year - 2000, when.month, when.day, hour12(when), when.minute,
                      v >> 8, v & 0xFF, 0xAA if when.hour < 12 else 0x55, 0, 0])
    return bytes(out)


def wait_open(master):
    """Returns once the program holds the slave open: reads on the master stop failing with EIO."""
    pending = b""
    while True:
        r, _, _ = select.select([master], [], [], 0.2)
        if not r:
            return pending
        try:
            pending += os.read(master, 4096)
            return pending
        except OSError:
            time.sleep(0.2)


def wait_closed(master):
    while True:
        r, _, _ = select.select([master], [], [], 0.5)
        if r:
            try:
                os.read(master, 4096)
            except OSError:
                return


def main():
    ap = argparse.ArgumentParser(description="serial glucose meter stand-in on a pty")
    ap.add_argument("kind", choices=["19200", "9600_GALROVIK", "9600", "1200_RBOKA", "1200", "usb"])
    ap.add_argument("readings", nargs="*", help="YYYY-MM-DD,HH:MM,VALUE")
    ap.add_argument("-f", "--file", help="file of readings, one a line")
    ap.add_argument("--link", help="make this path a symlink to the pty slave")
    ap.add_argument("--ok9p", action="store_true", help="19200: 3032-byte OK9P dump")
    ap.add_argument("--start", type=int, default=0, help="19200: slot of the first record")
    ap.add_argument("--unit", default="mg/dL", help="9600 kinds and usb: unit sent")
    ap.add_argument("--out", default=os.environ.get("DMA_USB_METER_DUMP"), help="usb: dump file")
    ap.add_argument("--once", action="store_true", help="exit after one download")
    a = ap.parse_intermixed_args()

    texts = list(a.readings)
    if a.file:
        with open(a.file) as f:
            texts += [line for line in f.read().splitlines() if line.strip()]
    if not texts:
        ap.error("no readings given")
    readings = [parse_reading(t) for t in texts]

    if a.kind == "usb":
        if not a.out:
            ap.error("usb: give --out or set DMA_USB_METER_DUMP")
        with open(a.out, "wb") as f:
            f.write(text9600(readings, a.unit))
        print(a.out, flush=True)
        return
    if a.kind == "19200":
        data = dump19200(readings, a.ok9p, a.start)
    elif a.kind == "9600_GALROVIK":
        data = galrovik(readings)
    elif a.kind == "1200":
        data = dump1200(readings)
    else:
        data = text9600(readings, a.unit)

    master, slave = pty.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    os.close(slave)
    if a.link:
        if os.path.lexists(a.link):
            os.remove(a.link)
        os.symlink(name, a.link)
    print(name, flush=True)

    while True:
        got = wait_open(master)
        if a.kind == "9600_GALROVIK":
            while len(got) < len(GALROVIK_REQUEST):
                got += os.read(master, 64)
            if got[:len(GALROVIK_REQUEST)] != GALROVIK_REQUEST:
                print("unexpected request: " + got.hex(), flush=True)
        time.sleep(0.3)
        half = len(data) // 2
        for chunk in (data[:half], data[half:]):
            os.write(master, chunk)
            time.sleep(0.2)
        print("sent %d bytes" % len(data), flush=True)
        if a.once:
            time.sleep(1)
            return
        wait_closed(master)


if __name__ == "__main__":
    main()
