#!/usr/bin/env python3
"""Stand-in for the GPS receiver: writes an NMEA recording that GpsReceiver replays when the GPS
port setting names the file. A car drives laps round a closed oval of about 580 m (120 m by 60 m
half axes) at 20 m/s, one fix a second as GGA, GSA and RMC sentences with valid checksums and
headings, dated today in UTC and starting now.

usage: make_recording.py [output file] [laps]
"""
import math
import sys
from datetime import datetime, timedelta, timezone

EARTH = 6.372795477598e6
LAT0, LON0 = 48.2, 11.6
A, B, SPEED = 120.0, 60.0, 20.0


def checksum(body):
    c = 0
    for ch in body:
        c ^= ord(ch)
    return "$%s*%02X" % (body, c)


def nmea_angle(value, width):
    value = abs(value)
    degrees = int(value)
    return "%0*d%09.6f" % (width, degrees, (value - degrees) * 60)


def point(t):
    """East and north metres of the oval at parameter t."""
    return A * math.cos(t), B * math.sin(t)


def main():
    out = sys.argv[1] if len(sys.argv) > 1 else "recording.nmea"
    laps = int(sys.argv[2]) if len(sys.argv) > 2 else 6
    # Walk the oval in small parameter steps, emitting a fix every SPEED metres.
    fixes, t, walked, step = [], 0.0, 0.0, 0.0005
    x, y = point(t)
    fixes.append((x, y, t))
    while t < laps * 2 * math.pi:
        t += step
        nx, ny = point(t)
        walked += math.hypot(nx - x, ny - y)
        x, y = nx, ny
        if walked >= SPEED:
            walked -= SPEED
            fixes.append((x, y, t))
    start = datetime.now(timezone.utc).replace(microsecond=0)
    knots = SPEED / 0.514444
    with open(out, "w") as f:
        for i, (x, y, t) in enumerate(fixes):
            lat = LAT0 + math.degrees(y / EARTH)
            lon = LON0 + math.degrees(x / (EARTH * math.cos(math.radians(lat))))
            # Counter-clockwise travel: the tangent is (-A sin t, B cos t), east and north.
            heading = math.degrees(math.atan2(-A * math.sin(t), B * math.cos(t))) % 360
            when = start + timedelta(seconds=i)
            hms = when.strftime("%H%M%S") + ".000"
            la = nmea_angle(lat, 2) + ("," + ("N" if lat >= 0 else "S"))
            lo = nmea_angle(lon, 3) + ("," + ("E" if lon >= 0 else "W"))
            f.write(checksum("GPGGA,%s,%s,%s,1,08,0.9,520.0,M,47.0,M,," % (hms, la, lo)) + "\r\n")
            f.write(checksum("GPGSA,A,3,04,05,09,12,17,24,25,29,,,,,1.6,0.9,1.3") + "\r\n")
            f.write(checksum("GPRMC,%s,A,%s,%s,%.2f,%.2f,%s,," % (hms, la, lo, knots, heading, when.strftime("%d%m%y"))) + "\r\n")
    print(out)


if __name__ == "__main__":
    main()
