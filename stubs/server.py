#!/usr/bin/env python3
# Stand-in for the translation download server (http://download.example/warthunder/be/), which can't be had here.
# Serves only wt_version.txt (the version kept in version.txt beside this file) and wt_be.zip
# (made at start from the lang/ folder beside this file; the made archive is git-ignored).
# Start: python3 stubs/server.py [PORT]   (default 80, the port the program's URLs use)
import http.server
import os
import sys
import zipfile

HERE = os.path.dirname(os.path.abspath(__file__))
ZIP = os.path.join(HERE, "wt_be.zip")
FILES = {"/warthunder/be/wt_version.txt": os.path.join(HERE, "version.txt"),
         "/warthunder/be/wt_be.zip": ZIP}


class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        # Any other path maps to no file, and http.server answers 404.
        return FILES.get(path.split("?")[0], "")


if __name__ == "__main__":
    with zipfile.ZipFile(ZIP, "w", zipfile.ZIP_DEFLATED) as archive:
        for name in sorted(os.listdir(os.path.join(HERE, "lang"))):
            archive.write(os.path.join(HERE, "lang", name), "lang/" + name)
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 80
    print("serving on port %d" % port)
    http.server.ThreadingHTTPServer(("", port), Handler).serve_forever()
