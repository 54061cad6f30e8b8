# Stand-in for the SMS gateway: prints each message posted to it as "tel tresc" and answers 200 OK.
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

class Bramka(BaseHTTPRequestHandler):
    def do_POST(self):
        sms = parse_qs(self.rfile.read(int(self.headers["Content-Length"])).decode())
        print(sms["tel"][0], sms["tresc"][0], flush=True)
        self.send_response(200)
        self.end_headers()

HTTPServer(("127.0.0.1", 8025), Bramka).serve_forever()
