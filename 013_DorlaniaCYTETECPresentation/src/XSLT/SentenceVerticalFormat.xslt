<?xml version="1.0" encoding="utf-8"?>
<!--
  TextViewVerticalWindow: turns the text-view XML (textview with @mediafile and the reading names
  @medianame, @medianame2nd, @medianame3rd; textview/paragraph/sentence, each sentence with its text,
  an optional @imagefile and time/normal|second|third) into textdata/text, one text per sentence.
  text: @id and @textno (running number), @imagefile joined to xmldirectory, the sentence's text
  and the times of the readings the media flags keep.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="no"/>

  <xsl:param name="medianormal" select="1"/>
  <xsl:param name="media2nd" select="1"/>
  <xsl:param name="media3rd" select="1"/>
  <xsl:param name="xmldirectory" select="''"/>

  <xsl:template match="/">
    <textdata>
      <xsl:copy-of select="//textview[1]/@*"/>
      <xsl:apply-templates select="//textview/paragraph/sentence"/>
    </textdata>
  </xsl:template>

  <xsl:template match="sentence">
    <xsl:variable name="no">
      <xsl:number level="any" count="sentence"/>
    </xsl:variable>
    <text id="{$no}" textno="{$no}">
      <xsl:if test="@imagefile">
        <xsl:attribute name="imagefile">
          <xsl:value-of select="concat($xmldirectory, @imagefile)"/>
        </xsl:attribute>
      </xsl:if>
      <xsl:copy-of select="node()[not(self::time)]"/>
      <time>
        <xsl:if test="$medianormal = 1">
          <xsl:copy-of select="time/normal"/>
        </xsl:if>
        <xsl:if test="$media2nd = 1">
          <xsl:copy-of select="time/second"/>
        </xsl:if>
        <xsl:if test="$media3rd = 1">
          <xsl:copy-of select="time/third"/>
        </xsl:if>
      </time>
    </text>
  </xsl:template>
</xsl:stylesheet>
