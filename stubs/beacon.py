#!/usr/bin/env python3
"""Stand-in for a 1000 Series beacon, which we don't have: it answers the $BN protocol on a
pseudo-terminal linked as /dev/ttyUSB<n>, with the CRC the program computes (CRC_Compute).

It keeps what it is sent and answers queries from it; a command it doesn't know, or that its
model lacks (by the capability rules in Beacon.cs), gets status 0x0008. With --state FILE it
writes what it holds there, one "NAME=value" a line, after every command.

The Sonardyne add-on is a purchase that the beacon judges, and a stand-in can't judge a real
unlock code, so it refuses them all: W1-W8, and WE with any value but 0, get status 0x0008 and
change nothing. WE,0 (disable) is accepted; --wideband is a beacon that already has the add-on.

  python3 stubs/beacon.py 5 --model 1100D --serial 12345 --firmware 4.06
"""
import argparse, os, pty, signal, sys, time, tty

NORMAL, INVALID, NOT_READY, FACTORY = 0x0010, 0x0008, 0x0080, 0x0100


def crc(text):
    value = 0xFFFF
    for ch in text:
        value ^= ord(ch) << 8
        for _ in range(8):
            value = ((value << 1) ^ 0x1021) if value & 0x8000 else (value << 1)
        value &= 0xFFFF
    return "%04X" % value


class Beacon:
    def __init__(self, args):
        self.args = args
        self.started = time.time()
        self.factory = False
        self.charging = True
        self.held = {"MN": args.model, "SN": args.serial, "CH": args.channel, "DT": "0", "MS": args.aca,
                     "MT": "%X" % args.tat_multiple, "WE": "1" if args.wideband else "0",
                     "IBE": "1" if args.ixblue else "0", "IBC": "00", "IBT": "14", "VBC": "0000",
                     "SC": args.sigma_code, "ST": "75"}

    # The capability rules of Beacon.cs, for what this beacon answers
    def fw(self):
        return self.args.firmware

    def series(self):
        return self.held["MN"][:2]

    def is12or13(self):
        return self.series() in ("12", "13")

    def wideband_compatible(self):
        return (1.07 <= self.fw() < 1.21 or self.fw() >= 4.0) and not self.is12or13()

    def wideband_enabled(self):
        return self.held["WE"] != "0" or (self.wideband_compatible() and self.fw() < 4.0)

    def ms_mt(self):
        return not self.is12or13() and (1.07 <= self.fw() < 1.21 or (self.fw() >= 4.0 and self.wideband_enabled()))

    def ixblue(self):
        return self.fw() >= 4.0 or self.is12or13()

    def sigma2(self):
        model = self.held["MN"]
        if self.series() == "11":
            return True
        if self.is12or13() and len(model) >= 4 and model[:4].isdigit() and int(model[:4]) >= 1200:
            return self.fw() >= (1.12 if self.series() == "12" else 1.16)
        return False

    def supported(self, name):
        rules = {"FS": not self.is12or13(), "DT": self.fw() >= 1.07 and not self.is12or13(),
                 "MS": self.ms_mt(), "MT": self.ms_mt(), "WE": self.fw() >= 4.0 and not self.is12or13(),
                 "IBE": self.ixblue(), "IBC": self.ixblue() and self.held["IBE"] == "1",
                 "IBT": self.ixblue() and self.held["IBE"] == "1", "VBC": self.is12or13(),
                 "SC": self.sigma2(), "ST": self.sigma2(), "BS": self.is12or13(), "ID": self.is12or13(),
                 "BE": self.is12or13()}
        return rules.get(name, name in ("MN", "SN", "CH", "FW", "BV", "SS", "FM"))

    def status(self):
        value = NORMAL | (FACTORY if self.factory else 0)
        if time.time() - self.started < self.args.not_ready:
            value |= NOT_READY
        return value

    def battery(self):
        mv, current, kelvin, state, mode = self.args.battery.split(",")
        return [mv, current if self.charging else "0", kelvin, state, mode]

    def query(self, name):
        if name == "FW":
            return ["%.2f" % self.fw()]
        if name == "FS":
            return ["%.2f" % self.args.dsp]
        if name == "BV":
            return ["%.2fV" % (int(self.battery()[0]) / 1000.0)]
        if name == "BS":
            return ["BS"] + self.battery()
        if name == "ID":
            return ["ID", self.held["MN"], self.held["SN"], "%.2f" % self.fw(), self.held["CH"],
                    str(int(self.held["VBC"])), str(self.args.inhibit), str(self.args.tat)]
        return [self.held[name]]

    def set(self, name, value):
        if name == "FM":
            if value != "%02X" % sum(int(d) for d in self.held["SN"]):
                return INVALID
            self.factory = True
        elif name == "BE":
            self.charging = False
        elif name == "WE" and value != "0":
            return INVALID
        elif name == "DT":
            self.held[name] = "1" if int(value) == 1 else "0"
        elif name in ("WE", "IBE"):
            self.held[name] = "0" if value == "0" else "1"
        else:
            self.held[name] = value
        return 0

    def answer(self, line):
        frame, _, sent_crc = line.rpartition(":")
        fields = frame.split(",")
        if fields[0] != "$BN" or len(fields) < 2 or crc(frame + ":") != sent_crc:
            return self.reply(INVALID, [])
        name = fields[1]
        value = ",".join(fields[2:]) if len(fields) > 2 else "?"
        known = name in self.held or name in ("FW", "FS", "BV", "BS", "ID", "FM", "BE", "SS")
        if not known or not self.supported(name):
            return self.reply(INVALID, [])
        if value == "?" or name in ("FW", "BV", "BS", "ID") and len(fields) == 2:
            return self.reply(0, self.query(name))
        return self.reply(self.set(name, value), [])

    def reply(self, error, values):
        frame = ",".join(["$BN", "%04X" % (self.status() | error)] + values) + ":"
        return frame + crc(frame) + "\r"

    def save(self):
        if self.args.state:
            lines = ["%s=%s" % item for item in sorted(self.held.items())]
            lines += ["FACTORY=%s" % self.factory, "CHARGING=%s" % self.charging]
            with open(self.args.state + ".new", "w") as f:
                f.write("\n".join(lines) + "\n")
            os.replace(self.args.state + ".new", self.args.state)


def main():
    parser = argparse.ArgumentParser(description="Beacon stand-in on /dev/ttyUSB<n>")
    parser.add_argument("n", type=int)
    parser.add_argument("--model", default="1100D")
    parser.add_argument("--serial", default="12345")
    parser.add_argument("--firmware", type=float, default=4.06)
    parser.add_argument("--dsp", type=float, default=2.10)
    parser.add_argument("--channel", default="01")
    parser.add_argument("--aca", default="4701")
    parser.add_argument("--tat-multiple", type=int, default=4)
    parser.add_argument("--wideband", action="store_true")
    parser.add_argument("--ixblue", action="store_true")
    parser.add_argument("--sigma-code", default="31205")
    parser.add_argument("--battery", default="12500,35,29815,80,5", help="mV,current x10,K x100,charge %%,mode")
    parser.add_argument("--inhibit", type=int, default=10)
    parser.add_argument("--tat", type=int, default=50)
    parser.add_argument("--not-ready", type=float, default=0, help="seconds of status 0x0080 after start")
    parser.add_argument("--state")
    args = parser.parse_args()

    beacon = Beacon(args)
    master, slave = pty.openpty()
    tty.setraw(slave)
    link = "/dev/ttyUSB%d" % args.n
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)

    def stop(*_):
        if os.path.lexists(link):
            os.remove(link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    beacon.save()
    print("beacon on " + link, flush=True)

    received = ""
    try:
        while True:
            received += os.read(master, 256).decode("latin-1")
            while "\r" in received:
                line, received = received.split("\r", 1)
                if line.strip():
                    os.write(master, beacon.answer(line.strip()).encode("latin-1"))
                    beacon.save()
    finally:
        stop()


if __name__ == "__main__":
    main()
