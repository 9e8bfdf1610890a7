#!/usr/bin/env python3
"""Writes the video reference table Content/Data/VideoRefData.xml and one placeholder video
Content/Video/<group>/<name>.xnb (1280x720, 3000 ms, read by the stand-in Video's
PlaceholderVideoReader) for every video the code or the story chapters can ask for:
  Story  ids the code queues (pendingPlayVideoId, pendingVideoId, loadPendingVideo) and every
         displayStateId in Content/Story/*.xml; 999 is not listed, Game1 plays it as 45
  Nav    the navigation missions' sceneDisplayIds and start ids (NavDataControl)
  Maze   every video name MazeData builds from its node graph and events (looked up by refName;
         their ids start at 5001)
Re-run it after the chapters change.
Run: python3 tools/make_videos.py
"""
import glob
import os
import re
import shutil
import struct
import xml.etree.ElementTree as ET

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
READER = "Microsoft.Xna.Framework.Media.PlaceholderVideoReader, Bureau"
MAZE_FIRST_ID = 5001


def source(*names):
    return "".join(open(os.path.join(ROOT, "src", n)).read() for n in names)


def code_ids(text):
    found = re.findall(r"(?:pendingPlayVideoId|pendingVideoId|myPendingVideoId|sceneDisplayId)\s*=\s*(\d+)", text)
    found += re.findall(r"loadPendingVideo\((\d+)\)", text)
    return [int(i) for i in found]


def story_ids():
    ids = []
    for path in sorted(glob.glob(os.path.join(ROOT, "Content", "Story", "*.xml"))):
        ids += [int(e.text) for e in ET.parse(path).getroot().iter("displayStateId")]
    return ids


def maze_names():
    text = source("MazeData.cs")
    whole = re.findall(r'moveForward == "(\w+)"\) tempVideoName = currentMazeData\.moveForward', text)
    names, bases = [], {}
    for node, base, left, lid, right, rid, forward, fid in re.findall(
            r'addMazeSD\((\d+), "(\w*)", "(\w*)", (-?\d+), "(\w*)", (-?\d+), "(\w*)", ?(-?\d+)\s*\)', text):
        bases.setdefault(node, base)
        for post, target in ((left, lid), (right, rid), (forward, fid)):
            if target != "-1":
                names.append(post if post in whole else base + post)
    # Events: a node's forward video swapped (e.g. MazeC + MoveSouthWolf) or a whole video name.
    names += [bases[node] + post for node, post in
              re.findall(r'case (\d+):\s*currentMazeData\.moveForward = "(\w+)"', text)]
    names += re.findall(r'currentMazeData\.baseName = "(\w+)"', text)
    return list(dict.fromkeys(names))


def xnb(width=1280, height=720, duration_ms=3000):
    name = READER.encode()
    body = bytes([1, len(name)]) + name + struct.pack("<i", 0) + bytes([0, 1])
    body += struct.pack("<iii", width, height, duration_ms)
    return b"XNBd" + bytes([5, 0]) + struct.pack("<i", 10 + len(body)) + body


def main():
    videos = {}  # id -> (group, name)
    story = code_ids(source("Game1.cs", "StartMenuGC.cs", "StoryControl.cs", "CaseManagerGameComponent.cs"))
    for i in story + story_ids():
        if i >= 0 and i != 999:
            videos.setdefault(i, ("Story", "Video%d" % i))
    for i in code_ids(source(os.path.join("NavDataClasses", "NavDataControl.cs"))):
        videos.setdefault(i, ("Nav", "Video%d" % i))
    for n, name in enumerate(maze_names()):
        assert MAZE_FIRST_ID + n not in videos, "maze id taken: %d" % (MAZE_FIRST_ID + n)
        videos[MAZE_FIRST_ID + n] = ("Maze", name)

    shutil.rmtree(os.path.join(ROOT, "Content", "Video"), ignore_errors=True)
    lines = ['<?xml version="1.0" encoding="utf-8"?>', "<RefDumpClass>", "  <myDumpList>"]
    for i, (group, name) in sorted(videos.items()):
        lines.append("    <VideoData><refId>%d</refId><refName>%s</refName><refGroupName>%s</refGroupName></VideoData>"
                     % (i, name, group))
        os.makedirs(os.path.join(ROOT, "Content", "Video", group), exist_ok=True)
        with open(os.path.join(ROOT, "Content", "Video", group, name + ".xnb"), "wb") as f:
            f.write(xnb())
    lines += ["  </myDumpList>", "</RefDumpClass>"]
    os.makedirs(os.path.join(ROOT, "Content", "Data"), exist_ok=True)
    with open(os.path.join(ROOT, "Content", "Data", "VideoRefData.xml"), "w") as f:
        f.write("\n".join(lines) + "\n")
    print("%d videos" % len(videos))


if __name__ == "__main__":
    main()
