#!/usr/bin/env python3
"""Stand-in for the quote site that src/pf_items.cs reads (history and detail pages).

Used as the program's HTTP proxy: start it, then run the program with
http_proxy=http://127.0.0.1:PORT. The request line then carries the quote site's full URL.

    python3 stubs/quote_server.py PORT PRICES_FOLDER

PRICES_FOLDER holds one CSV per code and market suffix (7203.T.csv, 998407.O.csv), rows
date,open,high,low,close,volume with dates as YYYY-MM-DD, read afresh on each request.
"""
import csv
import datetime
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

ROWS_PER_PAGE = 20


def number(value):
    """Thousands separators, and two decimals only where the value has a fraction."""
    return f"{value:,.0f}" if value == int(value) else f"{value:,.2f}"


def read_prices(folder, code):
    """Rows (date, open, high, low, close, volume) of the code, newest first; none without a file."""
    path = os.path.join(folder, code + ".csv")
    if not os.path.isfile(path):
        return []
    with open(path, newline="", encoding="utf-8") as f:
        rows = [(datetime.date.fromisoformat(r[0]), *map(float, r[1:6])) for r in csv.reader(f) if r]
    return sorted(rows, reverse=True)


def history_page(rows, query, is_index):
    """The rows in the asked date range, 20 a page, after the total count."""
    def day(prefix):
        return datetime.date(*(int(query[prefix + k][0]) for k in "ymd"))
    start, end = day("s"), day("e")
    rows = [r for r in rows if start <= r[0] <= end]
    page = int(query.get("p", ["1"])[0])
    shown = rows[(page - 1) * ROWS_PER_PAGE:page * ROWS_PER_PAGE]
    html = [f"<p>{len(shown)}件/{len(rows)}件中</p>", "<table>"]
    for date, open_, high, low, close, volume in shown:
        cells = [open_, high, low, close] if is_index else [open_, high, low, close, volume, close]
        html.append(f"<tr><td>{date.year}年{date.month}月{date.day}日</td>"
                    + "".join(f"<td>{number(v)}</td>" for v in cells) + "</tr>")
    html.append("</table>")
    return html


def detail_page(rows):
    """The latest close and its change from the previous close."""
    if len(rows) < 2:
        return []
    close, previous = rows[0][4], rows[1][4]
    change = close - previous
    sign = "-" if change < 0 else "+"
    style = "icoDownRed" if change < 0 else "icoUpGreen"
    return [f'<table><tr><td class="stoksPrice">{number(close)}</td></tr></table>',
            f'<span class="{style} yjMSt">{sign}{number(abs(change))}'
            f'（{sign}{abs(change) / previous * 100:.2f}%）</span>']


class QuoteHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        code = query.get("code", [""])[0]
        rows = read_prices(self.server.folder, code)
        if url.path.startswith("/history"):
            body = history_page(rows, query, code.endswith(".O"))
        elif url.path.startswith("/stocks/detail"):
            body = detail_page(rows)
        else:
            self.send_error(404)
            return
        data = ("<html><body>\n" + "\n".join(body) + "\n</body></html>\n").encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


def main():
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), QuoteHandler)
    server.folder = sys.argv[2]
    server.serve_forever()


if __name__ == "__main__":
    main()
