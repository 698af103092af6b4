#!/usr/bin/env python3
"""Stand-in for the Cytavo backend, which can't be had here.

A small XML-RPC server on 127.0.0.1 for the calls CytavoProxy makes: accounts, tokens and product
registrations are kept in state.json in the folder it is given; the master data (Stammdaten.sqlite, built
from seed.sql beside this file) and blank placeholder pictures and certificates are served from
<folder>/files/ with a version that changes when the file changes.

    python3 server.py PORT FOLDER
"""
import datetime
import hashlib
import json
import os
import secrets
import shutil
import sqlite3
import sys
import threading
import urllib.parse
from xmlrpc.server import SimpleXMLRPCRequestHandler, SimpleXMLRPCServer

HERE = os.path.dirname(os.path.abspath(__file__))
# A one-page blank PDF: the placeholder certificate.
BLANK_PDF = (b'%PDF-1.4\n1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n2 0 obj<</Type/Pages/Kids[3 0 R]/Count 1>>endobj\n'
             b'3 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n')


def digest(data):
    return hashlib.sha1(data).hexdigest()[:12]


class Backend:
    def __init__(self, folder, base_url):
        self.folder = folder
        self.files = os.path.join(folder, 'files')
        self.base_url = base_url
        self.lock = threading.Lock()
        self.state_file = os.path.join(folder, 'state.json')
        self.state = {'users': {}, 'tokens': {}, 'products': {}, 'next_account': 1}
        if os.path.exists(self.state_file):
            with open(self.state_file) as f:
                self.state = json.load(f)

    def _save(self):
        with open(self.state_file, 'w') as f:
            json.dump(self.state, f, indent=1)

    def _authorised(self, token, accountid):
        return token != '' and self.state['tokens'].get(token) == accountid

    # Accounts

    def login(self, user, password, version_code, platform):
        with self.lock:
            account = self.state['users'].get(user.strip().lower())
            if account is None or account['password'] != digest(password.encode()):
                return {'login': 1, 'token': '', 'userdata': {}}
            token = secrets.token_hex(16)
            self.state['tokens'][token] = account['accountid']
            self._save()
            userdata = {k: v for k, v in account.items() if k != 'password'}
            return {'login': 0, 'token': token, 'userdata': userdata}

    def logout(self, token):
        with self.lock:
            if token == '':
                return {'logout': 2}
            known = self.state['tokens'].pop(token, None) is not None
            self._save()
            return {'logout': 0 if known else 1}

    def createUser(self, mail, password, password2, firstname, lastname, company, mailout, notification):
        with self.lock:
            mail = mail.strip().lower()
            if '@' not in mail or password == '' or firstname.strip() == '' or lastname.strip() == '':
                return {'register': 3}
            if password != password2:
                return {'register': 4}
            if mail in self.state['users']:
                return {'register': 1}
            accountid = str(self.state['next_account'])
            self.state['next_account'] += 1
            self.state['users'][mail] = {
                'accountid': accountid, 'accountname': mail, 'password': digest(password.encode()),
                'firstname': firstname.strip(), 'lastname': lastname.strip(), 'company': company.strip(),
                'outboundemail': mailout.strip() or mail, 'notification': bool(notification)}
            self._save()
            return {'register': 0}

    def updateUser(self, token, accountid, password, password2, firstname, lastname, company, mailout, notification):
        with self.lock:
            if not self._authorised(token, accountid):
                return {'register': 2}
            if firstname.strip() == '' or lastname.strip() == '':
                return {'register': 3}
            if password != password2:
                return {'register': 4}
            account = next(a for a in self.state['users'].values() if a['accountid'] == accountid)
            if password != '':
                account['password'] = digest(password.encode())
            account.update(firstname=firstname.strip(), lastname=lastname.strip(), company=company.strip(),
                           outboundemail=mailout.strip() or account['accountname'], notification=bool(notification))
            self._save()
            return {'register': 0}

    # Product registrations

    def registerProduct(self, token, accountid, artikelnummer, seriennummer, pruefdatum, freitext):
        with self.lock:
            if not self._authorised(token, accountid):
                return {'register': 2}
            try:
                datetime.date.fromisoformat(pruefdatum)
            except ValueError:
                return {'register': 5}
            key = artikelnummer + '?' + seriennummer
            product = self.state['products'].get(key)
            if product is not None:
                if product['accountid'] != accountid:
                    return {'register': 3}
                return {'register': 6 if product['retired'] else 4}
            self.state['products'][key] = {'accountid': accountid, 'pruefdatum': pruefdatum, 'freitext': freitext, 'retired': False}
            self._save()
            return {'register': 0}

    def unregisterProduct(self, token, accountid, artikelnummer, seriennummer):
        with self.lock:
            product = self.state['products'].get(artikelnummer + '?' + seriennummer)
            if not self._authorised(token, accountid) or product is None or product['accountid'] != accountid:
                return {'unregister': 2}
            if product['retired']:
                return {'unregister': 3}
            product['retired'] = True
            self._save()
            return {'unregister': 0}

    # Master data

    def _build(self):
        """(Re)builds Stammdaten.sqlite when seed.sql changed, and a placeholder for each picture and certificate."""
        with open(os.path.join(HERE, 'seed.sql'), 'rb') as f:
            seed = f.read()
        os.makedirs(os.path.join(self.files, 'resources'), exist_ok=True)
        database = os.path.join(self.files, 'Stammdaten.sqlite')
        stamp = os.path.join(self.folder, 'seed.version')
        if not os.path.exists(database) or not os.path.exists(stamp) or open(stamp).read() != digest(seed):
            if os.path.exists(database):
                os.remove(database)
            with sqlite3.connect(database) as db:
                db.executescript(seed.decode('utf-8'))
            db.close()
            with open(stamp, 'w') as f:
                f.write(digest(seed))
        with sqlite3.connect(database) as db:
            names = [r[0] + '.jpg' for r in db.execute('SELECT Produktbild FROM Artikel WHERE Produktbild IS NOT NULL')]
            names += [r[0] for r in db.execute('SELECT Bild FROM Fragen WHERE Bild IS NOT NULL')]
            pdfs = [r[0] + '.pdf' for r in db.execute('SELECT ZertifikatPDF FROM Artikel WHERE ZertifikatPDF IS NOT NULL')]
        db.close()
        for name in names + pdfs:
            target = os.path.join(self.files, 'resources', name)
            if not os.path.exists(target):
                if name in pdfs:
                    with open(target, 'wb') as f:
                        f.write(BLANK_PDF)
                else:
                    shutil.copyfile(os.path.join(HERE, 'blank.jpg'), target)
        return [('Stammdaten.sqlite', digest(seed))] + [
            ('resources/' + n, digest(open(os.path.join(self.files, 'resources', n), 'rb').read())) for n in sorted(set(names + pdfs))]

    def getMasterData(self, token):
        with self.lock:
            downloads = {}
            for i, (name, version) in enumerate(self._build()):
                downloads[str(i)] = {'name': name, 'version': version, 'url': self.base_url + '/files/' + urllib.parse.quote(name)}
            return {'downloads': downloads}


class Handler(SimpleXMLRPCRequestHandler):
    rpc_paths = ('/', '/RPC2')

    def do_GET(self):
        files = os.path.realpath(self.server.backend.files)
        path = os.path.realpath(os.path.join(files, urllib.parse.unquote(self.path.split('?')[0][len('/files/'):])))
        if not self.path.startswith('/files/') or not path.startswith(files + os.sep) or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, 'rb') as f:
            data = f.read()
        self.send_response(200)
        self.send_header('Content-Type', 'application/octet-stream')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


def main():
    port, folder = int(sys.argv[1]), os.path.abspath(sys.argv[2])
    os.makedirs(folder, exist_ok=True)
    server = SimpleXMLRPCServer(('127.0.0.1', port), Handler, allow_none=True, logRequests=False)
    server.backend = Backend(folder, 'http://127.0.0.1:%d' % server.server_address[1])
    server.register_instance(server.backend)
    print('Cytavo server stand-in on http://127.0.0.1:%d/ (data in %s)' % (server.server_address[1], folder), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
