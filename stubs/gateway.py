#!/usr/bin/env python3
# Stand-in for the ABDM sandbox gateway, which can't be reached from here: the session and the
# identity authentication calls that Service1 makes, on 127.0.0.1:8081 (also as its proxy).
import json, secrets, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

RECORDS = [
    {"abhaNumber": "91-1234-5678-9012", "abhaAddress": "ravi.kumar@sbx", "name": "Ravi Kumar", "gender": "M", "yearOfBirth": 1985},
    {"abhaNumber": "91-2345-6789-0123", "abhaAddress": "asha.devi@sbx", "name": "Asha Devi", "gender": "F", "yearOfBirth": 1992},
]
tokens = set()


class Gateway(BaseHTTPRequestHandler):
    def reply(self, status, body):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        path = urlsplit(self.path).path
        if path.endswith("/v3/sessions"):
            self.session(body)
        elif path.endswith("/v3/identity/authentication"):
            self.authenticate(body)
        else:
            self.reply(404, {"code": "NOT_FOUND", "message": "No such path: " + path})

    def session(self, body):
        if body.get("grantType") != "client_credentials" or not body.get("clientId") or not body.get("clientSecret"):
            return self.reply(400, {"code": "INVALID_CLIENT", "message": "Bad client credentials or grant type"})
        token = secrets.token_urlsafe(32)
        tokens.add(token)
        self.reply(202, {"accessToken": token, "expiresIn": "1200", "refreshExpiresIn": "1800",
                         "refreshToken": secrets.token_urlsafe(32), "tokenType": "bearer"})

    def authenticate(self, body):
        auth = self.headers.get("Authorization", "")
        if not auth.startswith("Bearer ") or auth[len("Bearer "):] not in tokens:
            return self.reply(401, {"code": "UNAUTHORIZED", "message": "Missing or unknown access token"})
        p = body.get("parameters") or {}
        record = next((r for r in RECORDS if p.get("abhaNumber") == r["abhaNumber"]
                       or p.get("abhaAddress") == r["abhaAddress"]), None)
        if record is None:
            return self.reply(404, {"code": "ABHA_NOT_FOUND", "message": "No ABHA record for this number or address"})
        self.reply(200, {"authenticated": all(p.get(k) == record[k] for k in ("name", "gender", "yearOfBirth")),
                         "transactionId": str(uuid.uuid4()), "abhaAddress": record["abhaAddress"],
                         "response": {"requestId": self.headers.get("REQUEST-ID")}})


ThreadingHTTPServer(("127.0.0.1", 8081), Gateway).serve_forever()
