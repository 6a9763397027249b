#!/usr/bin/env bash
# Compile la bibliothèque et lance tous ses tests (dotnet test, sous Mono pour net48).
# Démarre au besoin un serveur X (Xvfb) pour les fenêtres, et une base MariaDB jetable
# pour le format DATABASE du Logger ; arrête à la fin ce qu'il a démarré.
set -euo pipefail
cd "$(dirname "$0")"

TEMPORAIRE=$(mktemp -d)
PIDS=()
arreter() { for pid in "${PIDS[@]}"; do kill "$pid" 2>/dev/null || true; wait "$pid" 2>/dev/null || true; done; rm -rf "$TEMPORAIRE"; }
trap arreter EXIT

if [ -z "${DISPLAY:-}" ]; then
    Xvfb -displayfd 3 -screen 0 1024x768x24 -nolisten tcp 3>"$TEMPORAIRE/ecran" >/dev/null 2>&1 &
    PIDS+=($!)
    for _ in $(seq 60); do [ -s "$TEMPORAIRE/ecran" ] && break; sleep 0.5; done
    export DISPLAY=":$(cat "$TEMPORAIRE/ecran")"
fi

# MariaDB jetable, sur un socket local, sans tables de droits
mariadb-install-db --no-defaults --datadir="$TEMPORAIRE/bdd" --auth-root-authentication-method=normal >/dev/null
mariadbd --no-defaults --datadir="$TEMPORAIRE/bdd" --socket="$TEMPORAIRE/bdd.sock" --skip-networking \
    --skip-grant-tables --user="$(id -un)" --pid-file="$TEMPORAIRE/bdd.pid" >"$TEMPORAIRE/bdd.log" 2>&1 &
PIDS+=($!)
for _ in $(seq 60); do [ -S "$TEMPORAIRE/bdd.sock" ] && break; sleep 0.5; done
mariadb --no-defaults --socket="$TEMPORAIRE/bdd.sock" -e "CREATE DATABASE boiteoutils"
mariadb --no-defaults --socket="$TEMPORAIRE/bdd.sock" boiteoutils < src/Logger.sql
export BOITEOUTILS_BDD="Server=$TEMPORAIRE/bdd.sock;Protocol=Unix;Database=boiteoutils;User ID=root"

# Journal d'événements local de Mono pour le format WINDOWS_JOURNAL
export MONO_EVENTLOG_TYPE="local:$TEMPORAIRE/journal"

dotnet test "$@"
