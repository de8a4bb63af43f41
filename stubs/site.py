#!/usr/bin/env python3
# Stand-in for the player's web site: serves the files of stubs/site/ on 127.0.0.1.
# The program reaches it as its HTTP proxy (http_proxy), so a request names the whole URL
# ("GET http://player-site.example/version.txt"); the path is taken out of it.
# Usage: python3 stubs/site.py [PORT]   (default 8080)
import http.server, os, sys, urllib.parse


class Site(http.server.SimpleHTTPRequestHandler):
    def __init__(self, *args, **kwargs):
        super().__init__(*args, directory=os.path.join(os.path.dirname(os.path.abspath(__file__)), "site"), **kwargs)

    def do_GET(self):
        self.path = urllib.parse.urlsplit(self.path).path or "/"
        super().do_GET()


http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8080), Site).serve_forever()
