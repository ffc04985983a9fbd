#!/usr/bin/env python3
"""Stand-in for the outside programs that Weighing System starts and that can't be had here: the
updater (TelreTia.Common.Updater.exe), the replication tool (telretia.common.replication.exe) and
the browser of Web reports (IExplore.exe, started by bare name: found in the working folder or on
PATH). The build copies this script beside the program under each name. It appends its name and
the arguments it was given, one line a run, to outside-programs.log beside itself, and exits."""
import os
import sys

with open(os.path.join(os.path.dirname(os.path.abspath(sys.argv[0])), 'outside-programs.log'), 'a') as log:
    log.write(' '.join([os.path.basename(sys.argv[0])] + sys.argv[1:]) + '\n')
