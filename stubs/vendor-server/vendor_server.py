#!/usr/bin/env python3
"""Stand-in for the vendor's version and licence server, which can't be reached from here.

Runs reach it as their HTTP proxy (the Ptype, Proxy and Port appSettings), so each request comes
with the vendor's absolute URL. It stands in for a licence server and always refuses: to every
request it answers with an XML document that grants nothing, a Status of False and no Parameter.

Usage: vendor_server.py [PORT]   (listens on 127.0.0.1, port 8089 by default)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

REFUSAL = b'<?xml version="1.0" encoding="utf-8"?>\n<Response><Status>False</Status></Response>\n'


class Refuse(BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(REFUSAL)))
        self.end_headers()
        self.wfile.write(REFUSAL)

    do_POST = do_GET

    def log_message(self, format, *args):
        pass


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8089
HTTPServer(("127.0.0.1", port), Refuse).serve_forever()
