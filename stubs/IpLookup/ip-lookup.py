#!/usr/bin/env python3
# Stand-in for the outside public-IP look-up service, which cannot be had: the page at the DorviNia
# setting EnderecoIP (http://127.0.0.1:8089/), read by LockFileInfo.GetInternetIPAddress. An HTTP/1.1
# server on 127.0.0.1:8089 that answers every request with "Current IP Address: <the address the
# request came from>", as the code parses it. Exits at once when the port is already taken (it runs).
# Usage: python3 stubs/IpLookup/ip-lookup.py &
import http.server


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"   # keeps the connection open, as a web server does

    def do_GET(self):
        body = ("<html><head><title>Current IP Check</title></head><body>Current IP Address: "
                + self.client_address[0] + "</body></html>\r\n").encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


try:
    server = http.server.ThreadingHTTPServer(("127.0.0.1", 8089), Handler)
except OSError:
    raise SystemExit(0)
server.serve_forever()
