#!/usr/bin/env python3
# Stands in for the mail server the API sends through (smtp.gmail.com in production): a plain
# SMTP listener on this machine that keeps each message it receives as a file.
# Speaks EHLO/HELO, MAIL, RCPT, DATA, RSET, NOOP, QUIT; offers no STARTTLS and no AUTH, so the
# API's SmtpClient (appSettings SmtpSsl=false) sends without them.
# Usage: python3 smtp_server.py <port> <folder>   e.g. python3 smtp_server.py 2525 App_Data/mail
import os
import socketserver
import sys
import time

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 2525
FOLDER = sys.argv[2] if len(sys.argv) > 2 else "mail"


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode("ascii"))

    def handle(self):
        sender, recipients = None, []
        self.reply("220 localhost SMTP stand-in ready")
        while True:
            raw = self.rfile.readline()
            if not raw:
                return
            line = raw.decode("utf-8", "replace").rstrip("\r\n")
            verb = line[:4].upper()
            if verb == "EHLO":
                self.reply("250-localhost")
                self.reply("250 8BITMIME")
            elif verb == "HELO":
                self.reply("250 localhost")
            elif verb == "MAIL":
                sender, recipients = line.split(":", 1)[1].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                recipients.append(line.split(":", 1)[1].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                if not recipients:
                    self.reply("503 RCPT first")
                    continue
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                body = []
                while True:
                    data = self.rfile.readline()
                    if not data or data in (b".\r\n", b".\n"):
                        break
                    body.append(data[1:] if data.startswith(b"..") else data)
                self.save(sender, recipients, b"".join(body))
                sender, recipients = None, []
                self.reply("250 OK queued")
            elif verb == "RSET":
                sender, recipients = None, []
                self.reply("250 OK")
            elif verb == "NOOP":
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("502 Command not implemented")

    def save(self, sender, recipients, body):
        os.makedirs(FOLDER, exist_ok=True)
        name = os.path.join(FOLDER, "%s-%d.eml" % (time.strftime("%Y%m%d-%H%M%S"), time.time_ns() % 1000000))
        with open(name, "wb") as f:
            f.write(("X-Sender: %s\r\nX-Recipients: %s\r\n" % (sender, ", ".join(recipients))).encode("utf-8"))
            f.write(body)
        print("saved", name, "to", ", ".join(recipients), flush=True)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    with Server(("127.0.0.1", PORT), Session) as server:
        print("SMTP stand-in on 127.0.0.1:%d, messages in %s" % (PORT, os.path.abspath(FOLDER)), flush=True)
        server.serve_forever()
