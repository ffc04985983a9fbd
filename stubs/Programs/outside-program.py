#!/usr/bin/env python3
"""Stand-in for the outside programs that Weighing System starts and that can't be had here: the
updater (TelreTia.Common.Updater.exe) and the replication tool (telretia.common.replication.exe).
The build copies this script beside the program under both names. It appends its name and the
arguments it was given, one line a run, to outside-programs.log beside itself, and exits."""
import os
import sys

with open(os.path.join(os.path.dirname(os.path.abspath(sys.argv[0])), 'outside-programs.log'), 'a') as log:
    log.write(' '.join([os.path.basename(sys.argv[0])] + sys.argv[1:]) + '\n')
