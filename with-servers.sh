#!/usr/bin/env bash
# Starts the mail server (aiosmtpd, writing a Maildir) on 127.0.0.1:2525 and the vendor server
# stand-in on 127.0.0.1:8089, runs the command given on the command line with MONO_IOMAP=all, then
# stops both. Exits with the command's status.
set -u
cd "$(dirname "$0")"

export MONO_IOMAP=all
export RALVANOR_MAILDIR="$PWD/obj/maildir"
rm -rf "$RALVANOR_MAILDIR" && mkdir -p obj

/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$RALVANOR_MAILDIR" &
servers=$!
/usr/bin/python3 stubs/vendor-server/vendor_server.py 8089 &
servers="$servers $!"
trap 'kill $servers 2>/dev/null' EXIT

for port in 2525 8089; do
  for _ in $(seq 100); do
    (echo >"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.1
  done
done

"$@"
