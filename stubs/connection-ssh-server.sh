#!/bin/sh
# Stand-in for a Connection server's root file access: Debian's OpenSSH server, started with its
# own configuration on 127.0.0.1 port 22 with password login, an account to log on with, and a few
# server log files to gather. Run as root; Debian's openssh-server must be installed.
set -e
login=connroot
password=connroot-pw
logs=/var/opt/calranex/connection/log
state=/tmp/connection-ssh-server

id "$login" >/dev/null 2>&1 || useradd -m -s /bin/sh "$login"
echo "$login:$password" | chpasswd

mkdir -p "$logs" "$state" /run/sshd
echo "CuCsMgr started; no call GUIDs in this file" > "$logs/out_CuCsMgr.txt"
echo "call 0f3c2a9e5b7d4e1f8a6c9b2d4e7f1a3c mixer stream opened" > "$logs/diag_CuMixer_00000001.uc"
echo "call 0f3c2a9e5b7d4e1f8a6c9b2d4e7f1a3c media port answered" > "$logs/diag_MiuGeneral_00000002.uc"
echo "conversation manager idle, no calls" > "$logs/diag_Conversation_00000003.uc"

[ -f "$state/host_key" ] || ssh-keygen -q -t ed25519 -N '' -f "$state/host_key"
cat > "$state/sshd_config" <<CONFIG
ListenAddress 127.0.0.1
Port 22
HostKey $state/host_key
PidFile $state/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
Subsystem sftp internal-sftp
CONFIG

[ -f "$state/sshd.pid" ] && kill "$(cat "$state/sshd.pid")" 2>/dev/null && sleep 1
/usr/sbin/sshd -f "$state/sshd_config"
echo "SSH stand-in on 127.0.0.1:22, login $login, password $password"
