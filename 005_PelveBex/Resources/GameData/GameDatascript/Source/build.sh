#!/bin/bash
# Writes ../<Name>.bytes for each <Name>.scsv here: the plain table AES-encrypted as LoaderScsv decrypts it
# (AESEncrypt: AES-CBC, PKCS7, key and IV the MD5 of the two strings in AESEncrypt.cs).
set -e
cd "$(dirname "$0")"
src=../../../../../002_EvilOfDarkness/src/PelveBex/EvilOfDarkness/Encrypt/AESEncrypt.cs
key=$(printf %s "$(sed -n 's/.* key = MD5Hash("\(.*\)");/\1/p' $src)" | md5sum | cut -c1-32)
iv=$(printf %s "$(sed -n 's/.* iv = MD5Hash("\(.*\)");/\1/p' $src)" | md5sum | cut -c1-32)
for f in *.scsv; do openssl enc -aes-128-cbc -K "$key" -iv "$iv" -in "$f" -out "../${f%.scsv}.bytes"; done
