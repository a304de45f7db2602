<?xml version="1.0" encoding="utf-8"?>
<styleLibrary>
  <styleSets defaultStyleSet="JobManager">
    <styleSet name="JobManager">
      <styles>
        <style role="ScrollBarTrack">
          <states>
            <state name="Normal" backColor="DarkSlateBlue" borderColor="Office2003.ExplorerBarBorderColor" />
          </states>
        </style>
      </styles>
    </styleSet>
  </styleSets>
</styleLibrary>
