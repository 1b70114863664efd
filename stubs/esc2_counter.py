#!/usr/bin/env python3
"""Stand-in for the Esc2 seed counter (a device), for running the program without one.

It holds the far end of a pty pair (made by socat) and answers as the program expects:
ACK to ENQ; each command word (STX C US word ETX) echoed back with its trailing US; on a
P frame it counts for real, line by line (seeds per package times packages), sending D frames
(running count and package no.) at a pace that follows the feed speed, BatchF after each line,
then Full and Empty after the last line. A totalize count (packages 0) counts a hopper of
--hopper seeds, then sends Full and Empty. Stop pauses, Start goes on, Zero sets the count
to 0, Reset ends the count, M<speed> sets the speed, Dump is answered with Dump.
Typing d and Enter (or sending SIGUSR1) makes it send Disconnect by itself.
"""
import argparse
import os
import select
import signal
import sys
import time

STX, ETX, US, ENQ, ACK = b"\x02", b"\x03", b"\x1f", b"\x05", b"\x06"
TICK = 0.2  # seconds between D frames


class Counter:
    def __init__(self, fd, hopper, log):
        self.fd = fd
        self.hopper = hopper
        self.log = log
        self.speed = 100
        self.lines = []  # [seeds per package, packages] still to count
        self.count = 0
        self.package = 1
        self.paused = False
        self.totalize = False
        self.last = time.time()
        self.pending = b""
        self.events = []  # (time, words) sent later: Empty after Full

    def send(self, body):
        self.log("-> " + body.replace("\x1f", "|"))
        os.write(self.fd, STX + body.encode("ascii") + ETX)

    def reply(self, word):
        self.send("C\x1f" + word + "\x1f")

    def feed(self, data):
        self.pending += data
        while self.pending:
            first = self.pending[:1]
            if first == ENQ:
                os.write(self.fd, ACK)
                self.pending = self.pending[1:]
            elif first == STX:
                end = self.pending.find(ETX)
                if end < 0:
                    return
                frame = self.pending[1:end].decode("ascii", "replace")
                self.pending = self.pending[end + 1:]
                self.log("<- " + frame.replace("\x1f", "|"))
                self.frame(frame.split("\x1f"))
            else:  # ACK after the ping, or noise
                self.pending = self.pending[1:]

    def frame(self, fields):
        if fields[0] == "P":
            n = int(fields[2])
            pairs = [[int(fields[3 + 2 * i]), int(fields[4 + 2 * i])] for i in range(n)]
            self.speed = int(fields[-2])
            if pairs[0][1] == 0:  # totalize: one package, the whole hopper
                pairs = [[self.hopper, 1]]
                self.totalize = True
            else:
                self.totalize = False
            self.lines, self.count, self.package, self.paused = pairs, 0, 1, False
            self.last = time.time()
        elif fields[0] == "C":
            word = fields[1]
            if word.startswith("M"):
                self.speed = int(word[1:] or 0)
            elif word == "Stop":
                self.paused = True
            elif word == "Start":
                self.paused = False
                self.last = time.time()
            elif word == "Zero":
                self.count = 0
            elif word == "Reset":
                self.lines = []
            elif word == "Dump":
                time.sleep(0.5)
            self.reply(word)

    def step(self):
        now = time.time()
        for event in [e for e in self.events if e[0] <= now]:
            self.events.remove(event)
            self.reply(event[1])
        if not self.lines or self.paused or now - self.last < TICK:
            return
        seeds, packages = self.lines[0]
        self.count = min(seeds, self.count + max(1, int(self.speed * (now - self.last))))
        self.last = now
        self.send("D\x1f%d\x1f%d\x1f" % (self.count, self.package))
        if self.count < seeds:
            return
        if self.package < packages:
            self.package += 1
            self.count = 0
            return
        self.lines.pop(0)
        self.count, self.package = 0, 1
        if not self.totalize:
            self.reply("BatchF")
        if not self.lines:
            self.reply("Full")
            self.events.append((now + 2, "Empty"))


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", default="/tmp/esc2-counter", help="the pty end to hold")
    parser.add_argument("--hopper", type=int, default=500, help="seeds in the hopper for a totalize count")
    args = parser.parse_args()

    fd = os.open(args.port, os.O_RDWR | os.O_NOCTTY)
    counter = Counter(fd, args.hopper, lambda text: print(text, flush=True))
    disconnect = []
    signal.signal(signal.SIGUSR1, lambda *_: disconnect.append(1))
    print("counter on %s; d + Enter sends Disconnect" % args.port, flush=True)
    inputs = [fd] + ([sys.stdin] if sys.stdin.isatty() else [])
    while True:
        try:
            ready = select.select(inputs, [], [], 0.05)[0]
        except InterruptedError:
            ready = []
        if fd in ready:
            counter.feed(os.read(fd, 4096))
        if sys.stdin in ready and sys.stdin.readline().strip() == "d":
            disconnect.append(1)
        if disconnect:
            disconnect.clear()
            counter.reply("Disconnect")
        counter.step()


if __name__ == "__main__":
    main()
