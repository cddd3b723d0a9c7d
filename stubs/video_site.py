#!/usr/bin/env python3
"""Stand-in for the video site, which can't be reached here.

An HTTP server on 127.0.0.1 that the program reaches as its proxy (http_proxy), so any host name
is answered. For each video file in FOLDER it serves a watch page, /watch?v=ID, in the form that
the YouTube solution in SiteSolutions.xml reads, and the file itself with its length:

  ID.EXT            one link
  ID.QUALITY.EXT    one link for each quality (ID.360p.flv, ID.720p.flv)
  ID.txt            optional: the title on its first line, the description after it

An unknown video is 404. Usage: video_site.py FOLDER [PORT [BYTES_PER_SECOND [relative]]]; with
"relative" the pages link each file relative to the page (videos/ID.EXT), as some sites do.
"""
import html
import mimetypes
import os
import sys
import time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

FOLDER = sys.argv[1]
PORT = int(sys.argv[2]) if len(sys.argv) > 2 else 8090
RATE = int(sys.argv[3]) if len(sys.argv) > 3 else 0
RELATIVE = len(sys.argv) > 4 and sys.argv[4] == 'relative'
mimetypes.add_type('video/x-flv', '.flv')


def videos(video_id):
    """(quality, file name) of each file of the video."""
    found = []
    for name in sorted(os.listdir(FOLDER)):
        parts = name.split('.')
        if parts[0] == video_id and parts[-1] != 'txt' and len(parts) in (2, 3):
            found.append((parts[1] if len(parts) == 3 else '', name))
    return found


class Handler(BaseHTTPRequestHandler):
    def log_message(self, format, *args):
        pass

    def do_HEAD(self):
        self.answer(False)

    def do_GET(self):
        self.answer(True)

    def answer(self, with_body):
        url = urlsplit(self.path)
        if url.path == '/watch':
            video_id = parse_qs(url.query).get('v', [''])[0]
            links = videos(video_id)
            if not links:
                return self.send_error(404)
            title, description = video_id, ''
            text = os.path.join(FOLDER, video_id + '.txt')
            if os.path.exists(text):
                lines = open(text, encoding='utf-8').read().split('\n', 1)
                title, description = lines[0].strip(), (lines[1].strip() if len(lines) > 1 else '')
            page = '<html><head><title>%s</title>\n<meta name="title" content="%s">\n<meta name="description" content="%s">\n</head><body>\n' % (
                html.escape(title), html.escape(title), html.escape(description))
            for quality, name in links:
                site = '' if RELATIVE else 'http://%s/' % self.headers.get('Host', 'www.youtube.com')
                page += '<a class="video" data-quality="%s" href="%svideos/%s">%s</a>\n' % (
                    quality, site, name, quality or 'video')
            return self.send(page.encode('utf-8'), 'text/html; charset=utf-8', with_body)
        name = os.path.basename(url.path)
        path = os.path.join(FOLDER, name)
        if url.path.startswith('/videos/') and os.path.isfile(path) and not name.endswith('.txt'):
            return self.send(open(path, 'rb').read(), mimetypes.guess_type(name)[0] or 'application/octet-stream', with_body)
        self.send_error(404)

    def send(self, body, content_type, with_body):
        self.send_response(200)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        if not with_body:
            return
        step = max(RATE // 10, 1) if RATE else len(body)
        try:
            for start in range(0, len(body), step):
                self.wfile.write(body[start:start + step])
                if RATE:
                    time.sleep(0.1)
        except (BrokenPipeError, ConnectionResetError):
            pass  # the client stopped the download


if __name__ == '__main__':
    if sys.platform.startswith('linux'):
        import ctypes, signal
        ctypes.CDLL(None).prctl(1, signal.SIGTERM)  # PR_SET_PDEATHSIG: end with the program that started it
    server = ThreadingHTTPServer(('127.0.0.1', PORT), Handler)
    print('video site on 127.0.0.1:%d serving %s' % (PORT, FOLDER), flush=True)
    server.serve_forever()
