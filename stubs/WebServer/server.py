# Stand-in for the web servers the game downloads from (small replacement, not the real services): the promo
# banner's list of promoted games (any path ending .plist), the banners it names (any .png), and a user's
# picture of the Facebook Graph (/<user id>/picture). Every picture is a blank PNG.
# Start it with `python3 stubs/WebServer/server.py [PORT]` (port 8000 unless given), and the game with
# WEB_SERVER=http://127.0.0.1:PORT, which sends the game's web requests here.
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

GAMES = [("skyrace", "https://play.google.com/store/apps/details?id=com.example.skyrace"),
         ("seadrop", "https://play.google.com/store/apps/details?id=com.example.seadrop")]

PLIST = ('<?xml version="1.0" encoding="UTF-8"?>\n<plist version="1.0">\n<dict>\n' + "".join(
    "\t<key>%s</key>\n\t<dict>\n\t\t<key>appUrl</key>\n\t\t<string>%s</string>\n"
    "\t\t<key>imageUrl4</key>\n\t\t<string>https://promo.example/banners/%s.png</string>\n\t</dict>\n" % (name, url, name)
    for name, url in GAMES) + "</dict>\n</plist>\n").encode()


def png(width, height):
    """A white picture of width x height pixels (8-bit grey)."""
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = (b"\0" + b"\xff" * width) * height
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", width, height, 8, 0, 0, 0, 0))
            + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b""))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        path = self.path.split("?")[0]
        parts = path.strip("/").split("/")
        if path.endswith(".plist"):
            self.answer("application/x-plist", PLIST)
        elif path.endswith(".png"):
            self.answer("image/png", png(512, 256))
        elif len(parts) == 2 and parts[1] == "picture":
            self.answer("image/png", png(200, 200))
        else:
            self.send_error(404)

    def answer(self, kind, body):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8000
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    print("serving on http://127.0.0.1:%d" % port, flush=True)
    server.serve_forever()
