# Stand-in for the licence server, which cannot be reached from here: it answers the activation check and
# save with the failure shape the ActivationController reads, and always refuses. GET answers 200, as the
# internet check needs. Listens on 127.0.0.1:8090 (Web.config appSettings point the site at it).
import json
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        self.reply({"status": {"is_success": True}})

    def do_POST(self):
        try:
            form = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        except ValueError:
            form = {}
        errors = {"serial_number": [], "device_id": []}
        if not form.get("serial_number"):
            errors["serial_number"].append("Serial number harus diisi.")
        else:
            errors["serial_number"].append("Serial number tidak terdaftar.")
        if not form.get("device_id"):
            errors["device_id"].append("Device id harus diisi.")
        self.reply({"status": {"is_success": False}, "message": {"errors": errors}})

    def reply(self, body):
        data = json.dumps(body).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


HTTPServer(("127.0.0.1", 8090), Handler).serve_forever()
