#!/usr/bin/env python3
# Stand-in for the launcher's update server, which this machine lacks.
#
# A TCP server answers the launcher's XML requests (EF_RequestLatestVersion,
# EF_CheckVersion, EF_CheckDevLogin), and an HTTP server hands out the update
# notes (/updateinfo.dat) and a made-up update file (/update.exe), with Range
# support and an optional rate limit so Pause/Resume can be tried.
# Prints "ready" on stdout once both servers listen; runs until killed.
import argparse
import http.server
import signal
import socket
import sys
import threading
import time
import xml.etree.ElementTree as ET
from decimal import Decimal
from xml.sax.saxutils import quoteattr

CHUNK = 16 * 1024


def version_number(major, minor):
    """The launcher's reading of a version: digits of major+minor, len(minor) decimals."""
    return Decimal(int(major + minor)).scaleb(-len(minor))


def encode_7bit(n):
    """Length prefix as .NET BinaryWriter writes it (7 bits a byte, high bit = more)."""
    out = bytearray()
    while True:
        b = n & 0x7F
        n >>= 7
        out.append(b | 0x80 if n else b)
        if not n:
            return bytes(out)


def answer(request, args):
    """The reply (a str) to one request element (a str)."""
    try:
        el = ET.fromstring(request)
        function = el.get("function")
        if function == "EF_RequestLatestVersion":
            return ('<HEADER function="EF_ReturnRequestLatestVersion" major=%s minor=%s />'
                    % (quoteattr(args.major), quoteattr(args.minor)))
        if function == "EF_CheckVersion":
            client = version_number(el.get("major"), el.get("minor"))
            if client >= version_number(args.major, args.minor):
                return "false"
            base = "http://127.0.0.1:%d/" % args.http_port
            return ('<HEADER function="EF_ReturnCheckVersion" major=%s minor=%s messageurl=%s url=%s />'
                    % (quoteattr(args.major), quoteattr(args.minor),
                       quoteattr(base + "updateinfo.dat"), quoteattr(base + "update.exe")))
        if function == "EF_CheckDevLogin":
            login = (el.get("username"), el.get("password"))
            return "true" if login in args.dev_accounts else "false"
    except Exception:
        pass
    return "false"


def element_end(buf):
    """Index just past the first "/>" outside quoted attribute values, or -1."""
    quote = None
    for i, c in enumerate(buf):
        if quote:
            if c == quote:
                quote = None
        elif c in "\"'":
            quote = c
        elif buf.startswith("/>", i):
            return i + 2
    return -1


def serve_connection(conn, args):
    """Read requests one after another; answer each once its element is complete."""
    buf = ""
    with conn:
        while True:
            try:
                data = conn.recv(4096)
            except OSError:
                return
            if not data:
                return
            buf += data.decode("ascii", "replace")
            while True:
                end = element_end(buf)
                if end < 0:
                    break
                request, buf = buf[:end], buf[end:]
                try:
                    conn.sendall(answer(request.strip(), args).encode("ascii", "replace"))
                except OSError:
                    return


def serve_tcp(listener, args):
    while True:
        conn, _ = listener.accept()
        threading.Thread(target=serve_connection, args=(conn, args), daemon=True).start()


def make_handler(args):
    notes = args.notes.encode("utf-8")
    notes_file = encode_7bit(len(notes)) + notes
    pattern = bytes(range(256))

    class Handler(http.server.BaseHTTPRequestHandler):
        def log_message(self, format, *a):
            pass  # keep stderr quiet

        def do_GET(self):
            try:
                if self.path == "/updateinfo.dat":
                    self.send_response(200)
                    self.send_header("Content-Type", "application/octet-stream")
                    self.send_header("Content-Length", str(len(notes_file)))
                    self.end_headers()
                    self.wfile.write(notes_file)
                elif self.path == "/update.exe":
                    self.send_update()
                else:
                    self.send_error(404)
            except (BrokenPipeError, ConnectionResetError):
                pass  # the client stopped or paused the download

        def send_update(self):
            size, start = args.size, 0
            rng = self.headers.get("Range", "")
            if rng.startswith("bytes=") and rng[6:].split("-")[0].isdigit():
                start = min(int(rng[6:].split("-")[0]), size)
                self.send_response(206)
                self.send_header("Content-Range", "bytes %d-%d/%d" % (start, size - 1, size))
            else:
                self.send_response(200)
            self.send_header("Content-Type", "application/octet-stream")
            self.send_header("Content-Length", str(size - start))
            self.send_header("Accept-Ranges", "bytes")
            self.end_headers()
            pos, began = start, time.monotonic()
            while pos < size:
                n = min(CHUNK, size - pos)
                # byte i of the file is i % 256
                chunk = (pattern * (n // 256 + 2))[pos % 256:pos % 256 + n]
                self.wfile.write(chunk)
                pos += n
                if args.rate > 0:
                    due = began + (pos - start) / (args.rate * 1024.0)
                    delay = due - time.monotonic()
                    if delay > 0:
                        time.sleep(delay)

    return Handler


def main():
    p = argparse.ArgumentParser(description="Stand-in for the launcher's update server.")
    p.add_argument("--port", type=int, default=3695, help="TCP port for the XML requests")
    p.add_argument("--http-port", type=int, default=8095, help="HTTP port for the downloads")
    p.add_argument("--major", default="1", help="latest version, major part")
    p.add_argument("--minor", default="1", help="latest version, minor part")
    p.add_argument("--notes", default="Eastern Front 1.1\nFixes and balance changes.",
                   help="update notes served as /updateinfo.dat")
    p.add_argument("--size", type=int, default=4 * 1024 * 1024, help="size of /update.exe in bytes")
    p.add_argument("--rate", type=float, default=1024, help="download rate in KiB/s, 0 = unthrottled")
    p.add_argument("--dev", action="append", metavar="USER:PASSWORD",
                   help="developer account (repeatable; default developer:eastern)")
    args = p.parse_args()
    args.dev_accounts = {tuple(d.split(":", 1)) for d in (args.dev or ["developer:eastern"])}

    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))

    listener = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    listener.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    listener.bind(("127.0.0.1", args.port))
    listener.listen(5)
    http.server.ThreadingHTTPServer.allow_reuse_address = True
    httpd = http.server.ThreadingHTTPServer(("127.0.0.1", args.http_port), make_handler(args))
    httpd.daemon_threads = True
    threading.Thread(target=serve_tcp, args=(listener, args), daemon=True).start()

    print("ready", flush=True)
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
