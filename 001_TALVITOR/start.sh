#!/usr/bin/env bash
# Starts TALVITOR.exe under Mono. First starts, when nothing listens on their ports yet, the
# stand-ins it talks to: the SQL Server stand-in on 127.0.0.1:14330 (the server of bin/MyCRMDB.ini;
# its databases TALVITOR_SYS and fgbssBase are made from db/ at its first start and kept in
# run/sql), the parameter server stand-in on 1113 (it gives the FTP server) and vsftpd on 2121
# (the FTP image library, in run/ftp). They keep running after the program ends.
set -euo pipefail
cd "$(dirname "$0")/.."
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
[ -f bin/TALVITOR.exe ] && [ -f stubs/SqlServer/bin/SqlServer.dll ] && [ -f stubs/ParaServer/bin/ParaServer.exe ] \
  || dotnet build TALVITOR.sln -nologo -v q
mkdir -p run/ftp/root
if ! listening 14330; then
  nohup dotnet stubs/SqlServer/bin/SqlServer.dll 14330 run/sql db > run/sqlserver.log 2>&1 &
  for i in $(seq 1 600); do listening 14330 && break; sleep 0.2; done
fi
if ! listening 1113; then
  nohup mono stubs/ParaServer/bin/ParaServer.exe > run/paraserver.log 2>&1 &
fi
if ! listening 2121 && [ -x /usr/sbin/vsftpd ]; then
  ftp="$PWD/run/ftp"
  echo "talvitor@" > "$ftp/passwords"
  printf '%s\n' listen=YES listen_address=127.0.0.1 listen_port=2121 background=NO run_as_launching_user=YES \
    local_enable=NO anonymous_enable=YES "anon_root=$ftp/root" secure_email_list_enable=YES \
    "email_password_file=$ftp/passwords" write_enable=YES anon_upload_enable=YES anon_mkdir_write_enable=YES \
    anon_other_write_enable=YES anon_world_readable_only=NO pasv_address=127.0.0.1 seccomp_sandbox=NO \
    isolate=NO isolate_network=NO > "$ftp/vsftpd.conf"
  nohup /usr/sbin/vsftpd "$ftp/vsftpd.conf" > run/vsftpd.log 2>&1 &
fi
MONO_IOMAP=all exec mono bin/TALVITOR.exe
