#!/usr/bin/env python3
"""Stand-in for the vendor's SOAP services, which can't be had here.

SoftwareVersion.php answers GetCurrentVersion, GetDownloadURL and GetProductInfoURL from
products.txt beside this file (company|title|version|download address|product page address,
one product a line); an unknown product gets a SOAP fault. Activation.php is a licence server's
stand-in: Activate always answers false and Activate2 always 0.

Usage: python3 vendor_services.py PORT   (listens on 127.0.0.1; reach it as the program's
http_proxy, since the clients name the vendor's host)
"""
import os
import sys
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit

PRODUCTS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "products.txt")
ENVELOPE = ('<?xml version="1.0" encoding="UTF-8"?>'
            '<SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/"'
            ' xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"'
            ' SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/"><SOAP-ENV:Body>%s</SOAP-ENV:Body></SOAP-ENV:Envelope>')
VERSION_FIELDS = {"GetCurrentVersion": 2, "GetDownloadURL": 3, "GetProductInfoURL": 4}


class Fault(Exception):
    pass


def find_product(company, title):
    with open(PRODUCTS, encoding="utf-8") as f:
        for line in f:
            fields = line.rstrip("\n").split("|")
            if len(fields) == 5 and fields[0] == company and fields[1] == title:
                return fields
    raise Fault("Unknown product: %s %s" % (company, title))


def answer(service, method, args):
    """Returns (xsd type, value) of the method's return value."""
    if service == "SoftwareVersion.php" and method in VERSION_FIELDS:
        return "xsd:string", find_product(args.get("Company"), args.get("Title"))[VERSION_FIELDS[method]]
    if service == "Activation.php" and method == "Activate":
        return "xsd:boolean", "false"
    if service == "Activation.php" and method == "Activate2":
        return "xsd:int", "0"
    raise Fault("No method %s in %s" % (method, service))


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        service = urlsplit(self.path).path.rsplit("/", 1)[-1]
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        try:
            call = ET.fromstring(body).find("{http://schemas.xmlsoap.org/soap/envelope/}Body")[0]
            method = call.tag.split("}")[-1]
            args = dict((child.tag.split("}")[-1], child.text or "") for child in call)
            xsd_type, value = answer(service, method, args)
            status = 200
            content = ('<ns1:%sResponse xmlns:ns1="urn:QuavitixWS"><return xsi:type="%s">%s</return></ns1:%sResponse>'
                       % (method, xsd_type, value.replace("&", "&amp;").replace("<", "&lt;"), method))
        except (Fault, ET.ParseError, IndexError, TypeError) as e:
            status = 500
            content = ("<SOAP-ENV:Fault><faultcode>SOAP-ENV:Client</faultcode><faultstring>%s</faultstring></SOAP-ENV:Fault>"
                       % str(e).replace("&", "&amp;").replace("<", "&lt;"))
        data = (ENVELOPE % content).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
