# Stand-in for the maker's update service that Help > Check for Updates asks (www.photoalbum.example).
# It answers as an HTTP proxy on 127.0.0.1, so the program reaches it through http_proxy:
#     python3 -u stubs/update_service.py PORT VERSION
#     http_proxy=http://127.0.0.1:PORT mono TelvovikMaker.exe
# update.xml offers VERSION when it is newer than the ver asked about, and answers an empty
# <response/> otherwise; any other address gets the redirect document naming update.xml.
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit, parse_qs
import sys

OFFER = sys.argv[2]
REDIRECT = ('<?xml version="1.0"?><redirect><application><name>TelvovikMaker</name>'
    '<update>http://www.photoalbum.example/tempest/update.xml</update></application></redirect>')
UPDATE = ('<?xml version="1.0"?><response><update><version>' + OFFER + '</version>'
    '<releasedate>2005-06-01</releasedate><type>Minor</type>'
    '<downloadpage>http://www.photoalbum.example/download</downloadpage>'
    '<change>Faster</change></update></response>')


def version(text):
    return [int(part) for part in text.split(".")]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        address = urlsplit(self.path)
        if address.path.endswith("/update.xml"):
            asked = parse_qs(address.query).get("ver", ["0"])[0]
            body = UPDATE if version(OFFER) > version(asked) else '<?xml version="1.0"?><response/>'
        else:
            body = REDIRECT
        body = body.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
